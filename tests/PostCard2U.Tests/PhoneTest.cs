using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using PhoneShell;
using PostCard2U;
using Xunit;

// The app keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PostCard2U.Tests
{
    // A phone with PostCard2U started on it, photos made for the test and an empty picture folder.
    public abstract class PhoneTest : IDisposable
    {
        protected readonly Phone phone = new Phone();
        /// <summary>
        /// Each test gets its own folder, so SavedPictures().Single() never counts a picture left
        /// by another test.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "postcard2u-" + Guid.NewGuid().ToString("N"));

        protected PhoneTest()
        {
            Directory.CreateDirectory(folder);
            // The pictures folder under the test folder is the one SavedPictures and PictureSize
            // read.
            Environment.SetEnvironmentVariable("PHONE_PICTURES_DIR", Path.Combine(folder, "pictures"));
            // The text assertions, such as "Watermark" and "Create", expect the en-US resources.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            // The picked photo stays in these statics between tests. Without this reset, PickTests
            // could not assert that a cancelled pick stores nothing.
            ImageStore.imageStream = null;
            ImageStore.image2Stream = null;
            // 640x480 and 480x640 make the landscape and portrait cases.
            Landscape = Photo("landscape.jpg", 640, 480);
            Portrait = Photo("portrait.jpg", 480, 640);
        }

        protected string Landscape { get; private set; }
        protected string Portrait { get; private set; }

        string Photo(string name, int width, int height)
        {
            string path = Path.Combine(folder, name);
            using (FileStream file = File.Create(path))
            {
                new WriteableBitmap(width, height).SaveJpeg(file, width, height, 0, 90);
            }
            return path;
        }

        // Starts the app, taps a menu item and picks the photo for it.
        protected void OpenWithPhoto(string menuButton, string photo)
        {
            phone.Start();
            Run("tap " + menuButton, "tap btnSelect", "pick " + photo);
        }

        // Runs the user's commands; none may fail. Returns what the last one showed.
        protected string Run(params string[] commands)
        {
            // With no commands, this returns the empty string.
            string shown = "";
            foreach (string command in commands)
            {
                shown = phone.Run(command);
                // A command whose output contains "error:" fails the test at that command.
                Assert.DoesNotContain("error:", shown);
            }
            return shown;
        }

        protected T Find<T>(string name) where T : class
        {
            return phone.Find<T>(name);
        }

        protected string[] SavedPictures()
        {
            string pictures = Path.Combine(folder, "pictures");
            // The folder exists only after something is saved, so no saves gives an empty array.
            return Directory.Exists(pictures) ? Directory.GetFiles(pictures).Select(Path.GetFileName).ToArray() : new string[0];
        }

        protected string PictureSize(string name)
        {
            BitmapImage picture = new BitmapImage();
            using (FileStream file = File.OpenRead(Path.Combine(folder, "pictures", name)))
            {
                picture.SetSource(file);
            }
            return picture.PixelWidth + "x" + picture.PixelHeight;
        }

        // The one saved picture has this start and size, and the notification page shows its name.
        protected void AssertSavedAndNotified(string prefix, string size)
        {
            string saved = SavedPictures().Single();
            Assert.StartsWith(prefix, saved);
            Assert.Equal(size, PictureSize(saved));
            Assert.StartsWith("/PhotoNotificationMsgDraw.xaml?fn=", phone.PageUri);
            // The notification shows the file name without its ".jpg".
            Assert.Equal(saved, Find<TextBlock>("txtBlkFilenm").Text + ".jpg");
        }

        public void Dispose()
        {
            // The recursive delete also removes the photos and saved pictures.
            Directory.Delete(folder, true);
        }
    }
}
