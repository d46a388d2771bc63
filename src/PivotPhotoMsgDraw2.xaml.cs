/*
 * Builds a postcard image on canvas1 and saves it as a JPEG to the phone's media library. The
 * photo comes from the stream in ImageStore, the message, colour and tilt angle from ColorStore,
 * and the font size from the "fz" query value. OnNavigatedTo loads the bitmap and records its
 * pixel size, then CheckImageSize picks the landscape or portrait layout. Each layout stores the
 * canvas size in g_IntWidth and g_IntHeight, and getStreamFromCanvas uses them as the render and
 * JPEG size, so a layout must run before saving. If loading fails the user goes back to MainPage;
 * if drawing or saving fails a message is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Windows.Media.Effects;
using System.IO;
using Microsoft.Phone.Tasks;
using System.Windows.Threading;
using PostCard2U.Resources;


namespace PostCard2U
{
    public partial class PivotPhotoMsgDraw2 : PhoneApplicationPage
    {
        
        /// <summary>
        /// File name without extension, built in OnNavigatedTo; used for the saved picture and
        /// passed on as "fn" to the next page.
        /// </summary>
        String strFilenm;
        /// <summary>
        /// Canvas size copied from whichever layout ran; getStreamFromCanvas renders and encodes at
        /// exactly this size.
        /// </summary>
        int g_IntWidth;
        int g_IntHeight;
        /// <summary>
        /// Displayed image size for the chosen layout, set alongside img.Width and img.Height.
        /// </summary>
        int g_imgW,g_imgH;
        /// <summary>
        /// Source bitmap pixel size, compared in CheckImageSize to choose between landscape and
        /// portrait.
        /// </summary>
        int ChkImgH, ChkImgW;
        BitmapImage g_bmi;
        Image img;
        /// <summary>
        /// Raw "fz" query text, parsed into intFontsize for the message.
        /// </summary>
        String strFontSize;
        int intFontsize;

        
        public PivotPhotoMsgDraw2()
        {
            InitializeComponent();
           
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Called just before the page is displayed on screen.
            base.OnNavigatedTo(e);
                       
            try
            {
                this.SupportedOrientations = SupportedPageOrientation.Landscape;

                btnSave.Focus();

                // When "fz" is absent, strFontSize may be null; int.Parse below then throws, and
                // the catch sends the user back to MainPage.
                if (NavigationContext.QueryString.ContainsKey("fz"))
                {
                    strFontSize = NavigationContext.QueryString["fz"];
                }

                Random random = new Random();
                // Next(1, 100) excludes the upper bound, so the suffix is 1 to 99.
                int rndNr = random.Next(1, 100);

                intFontsize = int.Parse(strFontSize);
                // The name is "Pcard_", then the day and month abbreviations, day and year as
                // "ddd, MMM d, yyyy", then "_" and the random number.
                strFilenm = "Pcard_" + String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + rndNr;
             
                if (ImageStore.imageStream != null)
                {
                    g_bmi = new BitmapImage();
                    g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;
                    g_bmi.SetSource(ImageStore.imageStream);
                    // The pixel size is read right after SetSource, because CheckImageSize
                    // compares it to choose a layout.
                    ChkImgW = g_bmi.PixelWidth;
                    ChkImgH = g_bmi.PixelHeight;
                    image1.Source = g_bmi;
                    
                    // Clearing first keeps a return visit from stacking a second layout over the
                    // old one.
                    canvas1.Children.Clear();
                    CheckImageSize();
                }
                else
                {
                    // With no photo stream there is nothing to draw, so the page goes back to the
                    // main page.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }

        }

        private void CheckImageSize()
        {
            try
            {
                // Wide and square images both get the landscape layout; only taller ones get
                // portrait. For example, 1600x1200 and 1000x1000 go landscape, and 1200x1600 goes
                // portrait.
                if (ChkImgW > ChkImgH)
                {
                    DrawPhotoNow();
                }
                else if (ChkImgW < ChkImgH)
                {
                    DrawPortraitPhotoNow();
                }
                else //same width/height
                {
                    DrawPhotoNow();
                }
            }
            catch (Exception)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        

        private void DrawPhotoNow()
        {
            try
            {
                // The angle is stored as text; a non-numeric value throws, and the catch shows an
                // error without adding anything to the canvas.
                double dbAngle = double.Parse(ColorStore.m_Angle);
               

                Rectangle rctBorder = new Rectangle();

             
                img = new Image();
                img.Stretch = System.Windows.Media.Stretch.Fill;

                // Fixed 1000x960 card; this also becomes the saved JPEG size through g_IntWidth
                // and g_IntHeight.
                canvas1.Width = 1000;
                canvas1.Height = 960;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                // The border matches the canvas and is added last, so it draws over the image and
                // text edges.
                rctBorder.Width = 1000;
                rctBorder.Height = 960;
                SolidColorBrush strokebrush = new SolidColorBrush();
                strokebrush.Color = Colors.Gray;

                rctBorder.StrokeThickness = 4;
                rctBorder.Stroke = strokebrush;

                           
                TextBlock txtDated = new TextBlock();
                
                TextBlock txtEnteredMsg = new TextBlock();
                txtEnteredMsg.Text = ColorStore.m_EnterMsg;
                txtEnteredMsg.FontSize = intFontsize;
                txtEnteredMsg.FontFamily = new FontFamily("Arial");
                txtEnteredMsg.TextWrapping = TextWrapping.Wrap;
                txtEnteredMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);
                // Same width as the image, leaving a 40 px margin on each side of the 1000 px
                // canvas.
                txtEnteredMsg.Width = 920;
                txtEnteredMsg.Height = 100;


                txtDated.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDated.FontSize = 21;
                txtDated.FontFamily = new FontFamily("Arial");
                txtDated.TextWrapping = TextWrapping.Wrap;
                txtDated.Foreground = new SolidColorBrush(Colors.Gray);
                txtDated.Width = 300;
                txtDated.Height = 30;
                
                
                // Only the message is rotated, about its own top-left corner, which is the default
                // transform origin.
                RotateTransform textRT = new RotateTransform();
                textRT.Angle = dbAngle;
                txtEnteredMsg.RenderTransform = textRT;

                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 20);
                

                if (dbAngle == 0)
                {
                    // Unrotated: the image spans y 20 to 711, the date sits at 691+50 = 741 and
                    // the message at 691+85 = 776.
                    img.Width = 920;
                    img.Height = 691;
                    g_imgW = 920;
                    g_imgH = 691;
                    img.Source = g_bmi;

                    Canvas.SetLeft(txtEnteredMsg, 40);
                    Canvas.SetTop(txtEnteredMsg, (img.Height+85));

                    Canvas.SetLeft(txtDated, 40);
                    Canvas.SetTop(txtDated, (img.Height + 50));
                }
                else if (dbAngle > 300)
                {
                    // Angles above 300 use a shorter 920x550 image; the message goes to 550+130 =
                    // 680 and the date to a fixed 830.
                    img.Width = 920;
                    img.Height = 550;
                    g_imgW = 920;
                    g_imgH = 550;
                    img.Source = g_bmi;

                    Canvas.SetLeft(txtEnteredMsg, 40);
                    Canvas.SetTop(txtEnteredMsg, (img.Height + 130));

                    Canvas.SetLeft(txtDated, 40);
                    Canvas.SetTop(txtDated, 830);
                }
                else
                {
                    // Any other nonzero angle, including negative ones: the message goes to 550+60
                    // = 610 and the date to 830.
                    img.Width = 920;
                    img.Height = 550;
                    g_imgW = 920;
                    g_imgH = 550;
                    img.Source = g_bmi;

                    Canvas.SetLeft(txtEnteredMsg, 40);
                    Canvas.SetTop(txtEnteredMsg, (img.Height + 60));

                    Canvas.SetLeft(txtDated, 40);
                    Canvas.SetTop(txtDated, 830);
                }
               
                Canvas.SetLeft(rctBorder, 0);
                Canvas.SetTop(rctBorder, 0);


                // The white background fills the card area around the image and text in the
                // rendered JPEG.
                canvas1.Background = new SolidColorBrush(Colors.White);
                // Adding order sets stacking: image, message, date, then the border on top.
                canvas1.Children.Add(img);
                canvas1.Children.Add(txtEnteredMsg);
                canvas1.Children.Add(txtDated);
                canvas1.Children.Add(rctBorder);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgCreatingPhotoErr);
            }
        }

        private void DrawPortraitPhotoNow()
        {
            try
            {
                double dbAngle = double.Parse(ColorStore.m_Angle);

                Rectangle rctBorder = new Rectangle();
                img = new Image();
                img.Stretch = System.Windows.Media.Stretch.Fill;

                // 640x853 is the size used for rotated messages; the zero-angle branch below
                // enlarges the image to 640x1067.
                g_imgW = 640;
                g_imgH = 853;

                img.Width = 640;
                img.Height = 853;
                img.Source = g_bmi;
              
                // Tall 720x1280 card, which also becomes the saved JPEG size.
                canvas1.Width = 720;
                canvas1.Height = 1280;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                rctBorder.Width = 720;
                rctBorder.Height = 1280;
                SolidColorBrush strokebrush = new SolidColorBrush();
                strokebrush.Color = Colors.Gray;

                rctBorder.StrokeThickness = 4;
                rctBorder.Stroke = strokebrush;

               
                TextBlock txtDated = new TextBlock();
               
                
                TextBlock txtEnteredMsg = new TextBlock();
                txtEnteredMsg.Text = ColorStore.m_EnterMsg;
                txtEnteredMsg.FontSize = intFontsize;
                txtEnteredMsg.FontFamily = new FontFamily("Arial");
                txtEnteredMsg.TextWrapping = TextWrapping.Wrap;
                txtEnteredMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);
                // Matches the image width, leaving 40 px on each side of the 720 px canvas.
                txtEnteredMsg.Width = 640;
                txtEnteredMsg.Height = 100;


                txtDated.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDated.FontSize = 21;
                txtDated.FontFamily = new FontFamily("Arial");
                txtDated.TextWrapping = TextWrapping.Wrap;
                txtDated.Foreground = new SolidColorBrush(Colors.Gray);
                txtDated.Width = 300;
                txtDated.Height = 30;
                
                RotateTransform textRT = new RotateTransform();
                textRT.Angle = dbAngle;
                txtEnteredMsg.RenderTransform = textRT;

                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 20);

                if (dbAngle == 0)
                {
                    img.Width = 640;
                    img.Height = 1067;
                    g_imgW = 640;
                    g_imgH = 1067;
                    img.Source = g_bmi;

                    Canvas.SetLeft(txtEnteredMsg, 40);
                    // Unrotated: the image spans y 20 to 1087 and the message starts at 1067+80 =
                    // 1147.
                    Canvas.SetTop(txtEnteredMsg, (img.Height + 80));
                }
                else if (dbAngle > 300)
                {

                    // Angles above 300 keep the 853 px image and place the message at 853+140 =
                    // 993.
                    Canvas.SetLeft(txtEnteredMsg, 40);
                    Canvas.SetTop(txtEnteredMsg, (img.Height + 140));
                }
                else
                {
                    // Other nonzero angles place the message at 853+80 = 933.
                    Canvas.SetLeft(txtEnteredMsg, 40);
                    Canvas.SetTop(txtEnteredMsg, (img.Height + 80));
                }

                // Placed after the branches so the date follows whichever image height was chosen:
                // 1112 unrotated, 898 otherwise.
                Canvas.SetLeft(txtDated, 40);
                Canvas.SetTop(txtDated, (img.Height + 45));

                Canvas.SetLeft(rctBorder, 0);
                Canvas.SetTop(rctBorder, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);
                canvas1.Children.Add(img);
                canvas1.Children.Add(txtEnteredMsg);
                canvas1.Children.Add(txtDated);
                canvas1.Children.Add(rctBorder);

            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgSavingErr);
            }

        }
       
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // Only OK saves; Cancel leaves the canvas as it is.
                MessageBoxResult result = MessageBox.Show(AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgSavingErr);
            }
        }

        public void getStreamFromCanvas(UIElement cn)
        {
            try
            {
                // The bitmap takes its size from the layout fields, so the whole card is captured
                // at 1:1.
                WriteableBitmap wb = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // An empty TranslateTransform renders the canvas at its own origin, with no
                // offset.
                wb.Render(cn, new TranslateTransform());
                // Invalidate makes the rendered content show up in the bitmap's pixels before
                // encoding.
                wb.Invalidate();
                MemoryStream ms = new MemoryStream();
                // Encodes at the same size as the bitmap, so nothing is scaled, with orientation 0
                // and quality 100.
                wb.SaveJpeg(ms, g_IntWidth, g_IntHeight, 0, 100);

                // SaveJpeg leaves the position at the end; rewinding lets SavePicture read the
                // whole image.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                MediaLibrary lib = new MediaLibrary();
                lib.SavePicture(strFilenm + ".jpg", ms); 
                MessageBox.Show(AppResources.MsgSavePhotoOK);
                 // Reached only after a successful save; the next page gets the name without
                 // ".jpg".
                 NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
             }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgSavingErr); 
            }
           
        }

      

    }
}
