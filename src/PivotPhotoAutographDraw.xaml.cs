/*
 * Composes a postcard on a white 800×900 canvas: the main photo, a second image and today's date,
 * all framed by a gray border. Both images are read from the static streams
 * `ImageStore.imageStream` and `ImageStore.image2Stream`, and the horizontal position comes from
 * the string `ColorStore.m_SignPosition`; these must be set before the page is navigated to. Each
 * navigation forces landscape, clears the canvas and rebuilds it. Any failure is caught and
 * reported in a message box.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;

namespace PostCard2U
{
    public partial class PivotPhotoAutographDraw : PhoneApplicationPage
    {
        private string strFontSize;
        private int intFontsize;

        // Constructor
        public PivotPhotoAutographDraw()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                // To disable the Orientation 
                SupportedOrientations = SupportedPageOrientation.Landscape;
                // Call the Draw Method
                canvas1.Children.Clear();
                // The canvas is cleared just before this call, so returning to the page rebuilds
                // the layout instead of stacking a second copy.
                DrawPhotoNow();

            }
            catch (Exception ee)
            {
                MessageBox.Show(" On NavigatedTo error :" + ee.Message);

            }

        }
        #region Custom Methods
        // Method to draw the Photo Dynamically
        private void DrawPhotoNow()
        {
            try
            {
                // int.Parse throws on a null or non-numeric value. The catch below then shows the
                // error, and nothing is drawn, because children are only added at the end.
                int signaturePos = int.Parse(ColorStore.m_SignPosition);

                #region Drawing of Rectangle

                // Rectangle is drawn on the Canvas 
                Rectangle rectPhoto = new Rectangle();
                canvas1.Width = 800;
                canvas1.Height = 900;
                rectPhoto.Width = 800;
                rectPhoto.Height = 900;
                SolidColorBrush myBrushGray = new SolidColorBrush();
                myBrushGray.Color = Colors.Gray;
                rectPhoto.StrokeThickness = 4;
                rectPhoto.Stroke = myBrushGray;
                #endregion

                #region Drawing of Image

                //Image is placed on the rectangle (Canvas)
                Image imgPhoto = new Image();
                Image img2 = new Image();

                BitmapImage bmi = new BitmapImage();
                // Both streams are read here, so an unset or already-consumed stream fails before
                // any element reaches the canvas.
                bmi.SetSource(ImageStore.imageStream);

                imgPhoto.Source = bmi;
                // Fill ignores the source's aspect ratio, so every photo is scaled to exactly
                // 740×556.
                imgPhoto.Stretch = System.Windows.Media.Stretch.Fill;
                imgPhoto.Width = 740;
                imgPhoto.Height = 556;

                BitmapImage bmi1 = new BitmapImage();
                bmi1.SetSource(ImageStore.image2Stream);
                img2.Source = bmi1;
                img2.Width = 121;
                img2.Height = 444;
                img2.Stretch = System.Windows.Media.Stretch.Fill;
                #endregion

                //Date
                TextBlock txtDate = new TextBlock();
                // The format gives abbreviated weekday, abbreviated month, day without a leading
                // zero and a four-digit year, using the current culture's names.
                txtDate.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDate.FontSize = 28;
                txtDate.FontFamily = new FontFamily("Arial");
                txtDate.TextWrapping = System.Windows.TextWrapping.Wrap;
                txtDate.Foreground = new SolidColorBrush(Colors.Gray);
                txtDate.Width = 300;
                txtDate.Height = 30;

                Canvas.SetLeft(imgPhoto, 30);
                Canvas.SetTop(imgPhoto, 30);

                Canvas.SetLeft(img2, signaturePos);
                // The top is 556 + 100 = 656, placing the second image below the photo.
                Canvas.SetTop(img2, imgPhoto.Height + 100);

                // The date shares the second image's left edge. Its top is 830, so its 30-pixel
                // height ends at 860, inside the 900-high canvas.
                Canvas.SetLeft(txtDate, signaturePos);
                Canvas.SetTop(txtDate, 830);

                Canvas.SetLeft(rectPhoto, 1);
                Canvas.SetTop(rectPhoto, 1);

                // set background of the canvas to white
                canvas1.Background = new SolidColorBrush(Colors.White);
                canvas1.Children.Add(imgPhoto);
                canvas1.Children.Add(img2);
                canvas1.Children.Add(txtDate);
                // The rectangle is added last, so its border draws over the other elements where
                // they overlap.
                canvas1.Children.Add(rectPhoto);

            } // EOF Try
            catch (Exception ee)
            {
                MessageBox.Show("Drawing Error :" + ee.Message);

            }
        }

        #endregion
    }
}
