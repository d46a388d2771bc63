/*
 * Holds the postcard message settings as process-wide static values: position, typed text, font
 * size, font family, a size value and text color. Each property reads and writes its own private
 * static field directly, with no conversion or checks. Values stay set until overwritten, so any
 * page can set them and any later page can read them.
 */
using System.Windows.Media;

namespace PostCard2U
{
    public static class ImgMsgStore
    {
        //message position
        private static string g_SignPosition;
        public static string m_SignPosition
        {
            get { return g_SignPosition; }
            set { g_SignPosition = value; }
        }

        //user typed message
        private static string g_EnterMsg;
        public static string m_EnterMsg
        {
            get { return g_EnterMsg; }
            set { g_EnterMsg = value; }
        }

        //font size
        private static string g_WordFontSize;
        /// <summary>
        /// The font size is kept as text, so whoever reads it must parse it into a number.
        /// </summary>
        public static string m_WordFontSize
        {
            get { return g_WordFontSize; }
            set { g_WordFontSize = value; }
        }

        //font family
        private static string g_SelectFontFamily;
        public static string m_SelectFontFamily
        {
            get { return g_SelectFontFamily; }
            set { g_SelectFontFamily = value; }
        }

        private static string g_WhatSize;
        public static string m_WhatSize
        {
            get { return g_WhatSize; }
            set { g_WhatSize = value; }
        }

        // Color of message
        private static System.Windows.Media.Color g_SelectColor;
        public static Color m_Color
        {
            get { return g_SelectColor; }
            set { g_SelectColor = value; }
        }
    }
}
