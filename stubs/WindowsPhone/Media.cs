// Stand-in for System.Windows.Media (and its Animation, Effects, Imaging namespaces) of Silverlight for
// Windows Phone 7.1, and for Microsoft.Xna.Framework.Media: only what PostCard2U uses. Pictures are read
// and written with SkiaSharp; nothing is rendered, so a saved picture is blank white at the asked size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        // The name of the standard colour of this value, else #AARRGGBB.
        public override string ToString()
        {
            // Unlike Silverlight, whose Color.ToString gives the #AARRGGBB form for every colour,
            // this returns the Colors property name when one matches, so Colors.Blue prints as
            // Blue.
            foreach (PropertyInfo p in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
                if (Equals(p.GetValue(null))) return p.Name;
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color Brown { get { return Color.FromArgb(255, 165, 42, 42); } }
        public static Color DarkGray { get { return Color.FromArgb(255, 169, 169, 169); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color LightGray { get { return Color.FromArgb(255, 211, 211, 211); } }
        public static Color Magenta { get { return Color.FromArgb(255, 255, 0, 255); } }
        public static Color Orange { get { return Color.FromArgb(255, 255, 165, 0); } }
        public static Color Purple { get { return Color.FromArgb(255, 128, 0, 128); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
        public Stretch Stretch { get; set; }
    }

    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
    }
}

namespace System.Windows.Media.Effects
{
    public class Effect : DependencyObject
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCreateOptions { None, DelayCreation, IgnoreImageCache, BackgroundCreation }

    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage()
        {
        }

        // Only keeps the uri: the app's content files are not loaded.
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
        public BitmapCreateOptions CreateOptions { get; set; }

        // BackgroundCreation decodes on another thread: the size reads 0 until the frame is idle.
        static readonly List<Action> decoding = new List<Action>();

        internal static void FinishDecoding()
        {
            foreach (Action done in decoding) done();
            decoding.Clear();
        }

        // Reads the picture's size; a seekable stream is read from its start.
        public void SetSource(Stream streamSource)
        {
            if (streamSource.CanSeek) streamSource.Seek(0, SeekOrigin.Begin);
            MemoryStream copy = new MemoryStream();
            streamSource.CopyTo(copy);
            using (SKCodec codec = SKCodec.Create(new SKMemoryStream(copy.ToArray())))
            {
                if (codec == null) throw new ArgumentException("The stream is not a picture.");
                SKImageInfo info = codec.Info;
                Action done = () => { PixelWidth = info.Width; PixelHeight = info.Height; };
                if (CreateOptions == BitmapCreateOptions.BackgroundCreation) decoding.Add(done);
                else done();
            }
        }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
        }

        /// <summary>
        /// Silverlight renders the element into the new bitmap with the transform applied. This
        /// stub only keeps the element's ActualWidth and ActualHeight and ignores the transform.
        /// Anything that is not a FrameworkElement gives a 0 by 0 bitmap.
        /// </summary>
        public WriteableBitmap(UIElement element, Transform transform)
        {
            FrameworkElement fe = element as FrameworkElement;
            PixelWidth = fe == null ? 0 : (int)fe.ActualWidth;
            PixelHeight = fe == null ? 0 : (int)fe.ActualHeight;
        }

        // No renderer: drawing an element leaves the bitmap as it is.
        public void Render(UIElement element, Transform transform)
        {
        }

        public void Invalidate()
        {
        }
    }

    public static class Extensions
    {
        // Writes a blank white JPEG of the given size.
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            using (SKBitmap picture = new SKBitmap(targetWidth, targetHeight))
            {
                picture.Erase(SKColors.White);
                using (SKData data = picture.Encode(SKEncodedImageFormat.Jpeg, quality))
                {
                    data.SaveTo(targetStream);
                }
            }
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class MediaLibrary
    {
        // The phone's picture folder: PHONE_PICTURES_DIR, else SavedPictures under the working directory.
        internal static string PictureFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PHONE_PICTURES_DIR");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Directory.GetCurrentDirectory(), "SavedPictures") : folder;
            }
        }

        /// <summary>
        /// On the phone this adds the picture to the media library and returns the new Picture.
        /// Here it copies the stream into a file of that name in PictureFolder and returns nothing.
        /// </summary>
        public void SavePicture(string name, Stream source)
        {
            Directory.CreateDirectory(PictureFolder);
            using (FileStream file = File.Create(Path.Combine(PictureFolder, name)))
            {
                source.CopyTo(file);
            }
        }
    }
}
