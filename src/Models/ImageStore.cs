/*
 * Keeps two streams in static fields that outlive any page, so one page can store a stream and a
 * later one read it back; the properties neither copy nor dispose it.
 */
using System.IO;

namespace PostCard2U
{
    public static class ImageStore
    {
        //chosen photo
        private static Stream g_imageStream;
        public static Stream imageStream
        {
            get { return g_imageStream; }
            set { g_imageStream = value; }
        }

        //drawn image
        private static Stream g_image2Stream;
        public static Stream image2Stream
        {
            get { return g_image2Stream; }
            set { g_image2Stream = value; }
        }
    }
}
