/*
 * Builds a postcard image from the photo in ImageStore.imageStream and the message settings in
 * ColorStore, then saves it as a JPEG to the phone's media library. OnNavigatedTo reads the font
 * size, makes a file name and loads the photo, and CheckImageSize picks a landscape or portrait
 * layout from the photo's pixel sizes. The chosen draw method sizes canvas1 and stores that size
 * in g_IntWidth and g_IntHeight, which getStreamFromCanvas uses as the bitmap size, so a draw must
 * run before a save. After saving, the file name is passed to the confirmation page.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Media;

namespace PostCard2U
{
    public partial class PivotPhotoMsgDraw : PhoneApplicationPage
    {
        private string strFilenm;
        /// <summary>
        /// Canvas size set by the draw methods and used as the saved JPEG's pixel size; both stay 0
        /// until a draw method has run.
        /// </summary>
        private int g_IntWidth;
        private int g_IntHeight;
        private int g_imgW;
        private int g_imgH;
        /// <summary>
        /// Pixel sizes of the loaded photo, compared in CheckImageSize to choose the layout.
        /// </summary>
        private int ChkImgH;
        private int ChkImgW;
        private BitmapImage g_bmi;
        private Image img;
        /// <summary>
        /// Font size text from the "fz" query key and its parsed number, applied to the message
        /// text block.
        /// </summary>
        private string strFontSize;
        private Int32 intFontsize;

        public PivotPhotoMsgDraw()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                this.SupportedOrientations = SupportedPageOrientation.Landscape;

                // Without an "fz" key strFontSize stays null, so Int32.Parse below throws and the
                // catch returns to the main page.
                if (NavigationContext.QueryString.ContainsKey("fz"))
                {
                    strFontSize = NavigationContext.QueryString["fz"];
                }

                Random random = new Random();
                // Next(1, 100) gives a number from 1 to 99, appended so that saves made on the
                // same day usually get different names.
                int rndNr = random.Next(1, 100);
                intFontsize = Int32.Parse(strFontSize);
                // The name is "Pcard_" followed by the abbreviated weekday, abbreviated month, day
                // and four-digit year in the current culture, then "_" and the random number.
                strFilenm = "Pcard_" + string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + rndNr;

                g_bmi = new BitmapImage();
                g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;
                // The photo is read from the shared stream, and its pixel sizes are taken right
                // after loading to decide the layout.
                g_bmi.SetSource(ImageStore.imageStream);
                ChkImgW = g_bmi.PixelWidth;
                ChkImgH = g_bmi.PixelHeight;
                image1.Source = g_bmi;

                // Clearing the canvas drops elements left by an earlier draw, so a revisit does
                // not stack layers; image1 goes back in first so everything added later sits above
                // it.
                canvas1.Children.Clear();
                canvas1.Children.Add(image1);
                CheckImageSize();
            }
            catch (Exception myException)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        private void CheckImageSize()
        {
            try
            {
                // Width 3264 and height 2448 gives the landscape layout, 2448 by 3264 the portrait
                // layout; a square photo falls through to the landscape layout.
                if (ChkImgW > ChkImgH)
                {
                    DrawPhotoNow();
                }
                else if (ChkImgW < ChkImgH)
                {
                    DrawPortraitPhotoNow();
                }
                else
                {
                    DrawPhotoNow();
                }
            }
            catch (Exception myException)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Lays out a 1000 by 960 card with the photo at (40, 20), the date and message below it
        /// and a gray border. The photo's height and the text positions depend on the message angle
        /// from ColorStore.
        /// </summary>
        private void DrawPhotoNow()
        {
            try
            {
                string strFontFamily = ColorStore.m_SelectFontFamily;
                // The angle comes as text, so a value that is not a number throws here and the
                // catch shows the creating-photo error.
                double dbAngle = Double.Parse(ColorStore.m_Angle);

                Rectangle myRectangle = new Rectangle();
                img = new Image();
                // UniformToFill scales the photo to cover the whole box while keeping its aspect
                // ratio.
                img.Stretch = System.Windows.Media.Stretch.UniformToFill;
                canvas1.Width = 1000;
                canvas1.Height = 960;
                // These values become the size of the bitmap rendered and saved in
                // getStreamFromCanvas.
                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;
                myRectangle.Width = 1000;
                myRectangle.Height = 960;
                SolidColorBrush solidcolorbrush1 = new SolidColorBrush();
                solidcolorbrush1.Color = Colors.Gray;
                myRectangle.StrokeThickness = 4;
                myRectangle.Stroke = solidcolorbrush1;
                TextBlock txtBlkMessage = new TextBlock();
                txtBlkMessage.Text = ColorStore.m_EnterMsg;
                txtBlkMessage.FontSize = intFontsize;
                txtBlkMessage.FontFamily = new System.Windows.Media.FontFamily(strFontFamily);
                txtBlkMessage.TextWrapping = TextWrapping.Wrap;
                txtBlkMessage.Foreground = new SolidColorBrush(ColorStore.m_Color);
                txtBlkMessage.Width = 920;
                txtBlkMessage.Height = 100;
                TextBlock txtBlkDatetime = new TextBlock();
                txtBlkDatetime.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtBlkDatetime.FontSize = 28;
                txtBlkDatetime.FontFamily = new System.Windows.Media.FontFamily("Arial");
                txtBlkDatetime.TextWrapping = TextWrapping.Wrap;
                txtBlkDatetime.Foreground = new SolidColorBrush(Colors.Gray);
                txtBlkDatetime.Width = 300;
                txtBlkDatetime.Height = 30;

                RotateTransform rotate = new RotateTransform();
                rotate.Angle = dbAngle;
                // RotateTransform turns the message clockwise by the angle about the block's
                // top-left corner, which is where the Canvas position is set.
                txtBlkMessage.RenderTransform = rotate;
                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 20);

                // With no rotation the photo gets 691 of height, so the date sits at 691 + 50 =
                // 741 and the message at 691 + 85 = 776.
                if (dbAngle == 0)
                {
                    img.Width = 920;
                    img.Height = 691;
                    g_imgW = 920;
                    g_imgH = 691;
                    img.Source = g_bmi;
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 85);
                    Canvas.SetLeft(txtBlkDatetime, 40);
                    Canvas.SetTop(txtBlkDatetime, img.Height + 50);
                }
                else if (dbAngle > 300)
                {
                    img.Width = 920;
                    img.Height = 550;
                    g_imgW = 920;
                    g_imgH = 550;
                    img.Source = g_bmi;
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 130);
                    Canvas.SetLeft(txtBlkDatetime, 40);
                    Canvas.SetTop(txtBlkDatetime, 830);
                }
                else
                {
                    img.Width = 920;
                    img.Height = 550;
                    g_imgW = 920;
                    g_imgH = 550;
                    img.Source = g_bmi;
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 60);
                    Canvas.SetLeft(txtBlkDatetime, 40);
                    Canvas.SetTop(txtBlkDatetime, 830);
                }

                Canvas.SetLeft(myRectangle, 0);
                Canvas.SetTop(myRectangle, 0);
                canvas1.Background = new SolidColorBrush(Colors.White);

                // Later children draw on top, so the border rectangle, added last, stays visible
                // over the photo's edges.
                canvas1.Children.Add(img);
                canvas1.Children.Add(txtBlkMessage);
                canvas1.Children.Add(txtBlkDatetime);
                canvas1.Children.Add(myRectangle);
            }
            catch (Exception myException)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Portrait version of the card on a 720 by 1280 canvas. The photo is 640 wide at (40, 20)
        /// and 853 high unless the angle is 0, and the date and message are placed relative to that
        /// height.
        /// </summary>
        private void DrawPortraitPhotoNow()
        {
            try
            {
                string strFontFamily = ColorStore.m_SelectFontFamily;
                double dbAngle = Double.Parse(ColorStore.m_Angle);

                Rectangle myRectangle = new Rectangle();
                img = new Image();
                img.Stretch = System.Windows.Media.Stretch.UniformToFill;
                g_imgW = 640;
                g_imgH = 853;
                img.Width = 640;
                img.Height = 853;
                img.Source = g_bmi;

                canvas1.Width = 720;
                canvas1.Height = 1280;
                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;
                myRectangle.Width = 720;
                myRectangle.Height = 1280;
                SolidColorBrush solidcolorbrush1 = new SolidColorBrush();
                solidcolorbrush1.Color = Colors.Gray;
                myRectangle.StrokeThickness = 4;
                myRectangle.Stroke = solidcolorbrush1;
                TextBlock txtBlkMessage = new TextBlock();
                txtBlkMessage.Text = ColorStore.m_EnterMsg;
                txtBlkMessage.FontSize = intFontsize;
                txtBlkMessage.FontFamily = new System.Windows.Media.FontFamily(strFontFamily);
                txtBlkMessage.TextWrapping = TextWrapping.Wrap;
                txtBlkMessage.Foreground = new SolidColorBrush(ColorStore.m_Color);
                txtBlkMessage.Width = 640;
                txtBlkMessage.Height = 100;
                TextBlock txtBlkDatetime = new TextBlock();
                txtBlkDatetime.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtBlkDatetime.FontSize = 28;
                txtBlkDatetime.FontFamily = new System.Windows.Media.FontFamily("Arial");
                txtBlkDatetime.TextWrapping = TextWrapping.Wrap;
                txtBlkDatetime.Foreground = new SolidColorBrush(Colors.Gray);
                txtBlkDatetime.Width = 300;
                txtBlkDatetime.Height = 30;

                RotateTransform rotate = new RotateTransform();
                rotate.Angle = dbAngle;
                txtBlkMessage.RenderTransform = rotate;
                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 20);

                // With no rotation the photo grows to 1067 high, so the message sits at 1067 + 80
                // = 1147.
                if (dbAngle == 0)
                {
                    img.Width = 640;
                    img.Height = 1067;
                    g_imgW = 640;
                    g_imgH = 1067;
                    img.Source = g_bmi;
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 80);
                }
                else if (dbAngle > 300)
                {
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 140);
                }
                else
                {
                    Canvas.SetLeft(txtBlkMessage, 40);
                    Canvas.SetTop(txtBlkMessage, img.Height + 80);
                }

                Canvas.SetLeft(txtBlkDatetime, 40);
                // The date follows whichever photo height was set: 1067 + 45 = 1112 at angle 0,
                // otherwise 853 + 45 = 898.
                Canvas.SetTop(txtBlkDatetime, img.Height + 45);
                Canvas.SetLeft(myRectangle, 0);
                Canvas.SetTop(myRectangle, 0);
                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img);
                canvas1.Children.Add(txtBlkMessage);
                canvas1.Children.Add(txtBlkDatetime);
                canvas1.Children.Add(myRectangle);
            }
            catch (Exception myException)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, "", MessageBoxButton.OK);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);
                // The card is saved only if the user confirms; Cancel leaves the page unchanged.
                if (result == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }
            }
            catch (Exception myException)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Renders the given element into a bitmap the size of the last drawn canvas, encodes it as
        /// a JPEG and adds it to the phone's media library under strFilenm. It then reports success
        /// and opens the confirmation page; any failure shows the saving error instead.
        /// </summary>
        public void getStreamFromCanvas(System.Windows.UIElement cn)
        {
            try
            {
                WriteableBitmap bitmap = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // An empty TranslateTransform renders the element at the bitmap's origin, and
                // Invalidate commits the rendered pixels before they are read.
                bitmap.Render(cn, new System.Windows.Media.TranslateTransform());
                bitmap.Invalidate();
                MemoryStream stream = new MemoryStream();
                // Orientation 0 and quality 100 save the full canvas size at the highest JPEG
                // quality.
                bitmap.SaveJpeg(stream, g_IntWidth, g_IntHeight, 0, 100);
                // Writing leaves the stream position at the end, so it is rewound to let
                // SavePicture read the image from the start.
                stream.Seek(0, SeekOrigin.Begin);
                MediaLibrary library = new MediaLibrary();
                library.SavePicture(strFilenm + ".jpg", stream);

                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavePhotoOK, "", MessageBoxButton.OK);


                // The confirmation page reads this name from its "fn" query key and displays it.
                NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml" + "?fn=" + strFilenm, UriKind.Relative));
            }
            catch (Exception myException)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, "", MessageBoxButton.OK);
            }
        }
    }
}
