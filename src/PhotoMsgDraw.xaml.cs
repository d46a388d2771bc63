/*
 * Builds a postcard on canvas1 and saves it to the media library as a JPEG. The postcard combines
 * the photo stream held in ImageStore, the message text and color from ColorStore, and a font size
 * passed in the "fz" query string. OnNavigatedTo reads the query, builds the file name, resets the
 * canvas and calls CheckImageSize, which decodes the photo and picks the landscape or portrait
 * layout by comparing its pixel width and height. Each layout sizes canvas1 and records that size
 * in g_IntWidth and g_IntHeight, which getStreamFromCanvas uses as the bitmap size, so a layout
 * must run before saving. Setup errors navigate back to MainPage; drawing and saving errors show a
 * message box instead.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.Xna.Framework.Media;
using System;


namespace PostCard2U
{
    public partial class PhotoMsgDraw : PhoneApplicationPage
    {
        /// <summary>
        /// File name without extension, built in OnNavigatedTo; it names the saved picture and is
        /// passed as "fn" to the next page.
        /// </summary>
        string strFilenm;
        /// <summary>
        /// Canvas size set by whichever layout ran; the saved JPEG is rendered and encoded at
        /// exactly this size, and both stay zero if no layout ran.
        /// </summary>
        int g_IntWidth, g_IntHeight;
        /// <summary>
        /// Size the photo is stretched to in the chosen layout.
        /// </summary>
        int g_imgW, g_imgH;

        /// <summary>
        /// Decoded photo, read by CheckImageSize for its pixel size and then used as the image
        /// source by the layout methods.
        /// </summary>
        BitmapImage g_bmi;
        /// <summary>
        /// Raw "fz" query value; it stays unchanged if the key is absent on a later visit.
        /// </summary>
        string strFontSize;
        Int32 intFontsize;

        public PhotoMsgDraw()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                //force landscape mode
                this.SupportedOrientations = SupportedPageOrientation.Landscape;

                #region get qs
                // On a first visit without "fz", strFontSize is still null and Int32.Parse below
                // throws, which leads to MainPage through the catch.
                if (this.NavigationContext.QueryString.ContainsKey("fz"))
                {
                    strFontSize = this.NavigationContext.QueryString["fz"];
                }
                #endregion get qs

                Random rnd = new Random();
                // Random.Next excludes its upper bound, so the suffix is 1 to 99; it separates
                // postcards saved on the same day.
                Int32 intr = rnd.Next(1, 100);

                // A missing or non-numeric font size throws here and is handled by returning to
                // MainPage.
                intFontsize = Int32.Parse(strFontSize);

                // The name embeds the date formatted as abbreviated weekday, abbreviated month,
                // day and year, so it contains spaces and commas.
                strFilenm = "Pcard_" + String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + intr;

                // Clearing removes elements drawn on an earlier visit so layouts do not stack;
                // image1 is put back as the only child before a layout adds its own elements.
                canvas1.Children.Clear();
                canvas1.Children.Add(image1);
                CheckImageSize();
            }
            catch (Exception )
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml",UriKind.Relative));
            }
        }

        private void CheckImageSize()
        {
            try
            {
                if (ImageStore.imageStream != null)
                {
                    g_bmi = new BitmapImage();
                    g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;
                    g_bmi.SetSource( ImageStore.imageStream);

                    // The pixel size is read right after SetSource and only decides which layout
                    // to use.
                    int imgHeight = g_bmi.PixelHeight;
                    int imgWidth = g_bmi.PixelWidth;

                    // A 3000x2000 photo is wider than it is tall and gets the landscape layout,
                    // while a 2000x3000 photo gets the portrait layout; a square photo also uses
                    // the landscape layout.
                    if (imgWidth > imgHeight)
                    {
                        DrawPhotoNow();
                    }
                    else if (imgWidth < imgHeight)
                    {
                        DrawPortraitPhotoNow();
                    }
                    else //square                    
                    {
                        DrawPhotoNow();
                    }
                }
                else
                {
                    // Without a stored photo there is nothing to draw, so the page goes back to
                    // MainPage.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Lays out a 1024x770 white canvas with the photo at (40,15), the date below it, the
        /// message below the date, and a gray border around the canvas.
        /// </summary>
        private void DrawPhotoNow()
        {
            try
            {
                Rectangle r1 = new Rectangle();
                Image img1 = new Image();
                // Fill stretches the photo to exactly 944x530 and ignores its aspect ratio, so
                // other proportions appear distorted.
                img1.Stretch = Stretch.Fill;
                img1.Width = 944;
                img1.Height = 530;

                g_imgW = 944; 
                g_imgH = 530;

                img1.Source = g_bmi;

                canvas1.Width = 1024;
                canvas1.Height = 770;

                // These values become the size of the saved JPEG.
                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                r1.Width = 1024;
                r1.Height = 770;

                SolidColorBrush sb = new SolidColorBrush();
                sb.Color = Colors.Gray;


                r1.StrokeThickness = 4;
                r1.Stroke = sb;

                TextBlock txtMsg = new TextBlock();
                txtMsg.Text = ColorStore.m_EnterMsg;
                txtMsg.FontSize = intFontsize;
                txtMsg.FontFamily = new FontFamily("Segoe WP");
                txtMsg.TextWrapping = TextWrapping.Wrap;
                txtMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                txtMsg.Width = 944;
                txtMsg.Height = 140;

                TextBlock txtDate = new TextBlock();
                txtDate.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDate.FontSize = 21;
                txtDate.FontFamily = new FontFamily("Arial");
                txtDate.TextWrapping = TextWrapping.Wrap;
                txtDate.Foreground = new SolidColorBrush(Colors.Gray);

                txtDate.Width = 300;
                txtDate.Height = 30;

                //set position

                Canvas.SetLeft(img1, 40);
                Canvas.SetTop(img1, 15);

                Canvas.SetLeft(txtDate, 40);
                // For example, the date top is 530 + 35 = 565 and the message top is 530 + 75 =
                // 605; the 140-high message box ends at 745, inside the 770 canvas.
                Canvas.SetTop(txtDate, img1.Height + 35);

                Canvas.SetLeft(txtMsg, 40);
                Canvas.SetTop(txtMsg, img1.Height + 75);

                Canvas.SetLeft(r1, 0);
                Canvas.SetTop(r1, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img1);

                

                canvas1.Children.Add(txtMsg);
                canvas1.Children.Add(txtDate);
                
                
                // The border is added last so it is drawn on top of the other children along the
                // edges.
                canvas1.Children.Add(r1);
            }
            catch (Exception)
            {
                // Elements added before the error stay on the canvas.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "Message", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Portrait counterpart on a 720x1280 canvas, with the photo stretched to 640x1067 and the
        /// message in Arial.
        /// </summary>
        private void DrawPortraitPhotoNow()
        {
            try
            {
                Rectangle r1 = new Rectangle();
                Image img1 = new Image();

                img1.Stretch = Stretch.Fill;
                img1.Width = 640;
                img1.Height = 1067;

                g_imgW = 640;
                g_imgH = 1067;

                img1.Source = g_bmi;

                TextBlock txtMsg = new TextBlock();
                txtMsg.Text = ColorStore.m_EnterMsg;
                txtMsg.FontSize = intFontsize;

                txtMsg.FontFamily = new FontFamily("Arial");
                txtMsg.TextWrapping = TextWrapping.Wrap;
                txtMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                txtMsg.Width = 640;
                txtMsg.Height = 100;

                TextBlock txtDate = new TextBlock();

                txtDate.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);

                txtDate.FontSize = 21;
                txtDate.FontFamily = new FontFamily("Arial");
                txtDate.TextWrapping = TextWrapping.Wrap;
                txtDate.Foreground = new SolidColorBrush(Colors.Gray);

                txtDate.Width = 300;
                txtDate.Height = 30;

                canvas1.Width = 720;
                canvas1.Height = 1280;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;


                r1.Width = 720;
                r1.Height = 1280;

                SolidColorBrush sb = new SolidColorBrush();
                sb.Color = Colors.Gray;


                r1.StrokeThickness = 4;
                r1.Stroke = sb;

                

                //set position

                Canvas.SetLeft(img1, 40);
                Canvas.SetTop(img1, 15);

                Canvas.SetLeft(txtDate, 40);
                // The date top is 1067 + 35 = 1102 and the message top is 1142; the 100-high
                // message box ends at 1242, inside the 1280 canvas.
                Canvas.SetTop(txtDate, img1.Height + 35);

                Canvas.SetLeft(txtMsg, 40);
                Canvas.SetTop(txtMsg, img1.Height + 75);

                Canvas.SetLeft(r1, 0);
                Canvas.SetTop(r1, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img1); //add img

                canvas1.Children.Add(txtMsg);//add text
                canvas1.Children.Add(txtDate);

                canvas1.Children.Add(r1);
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "Portrait", MessageBoxButton.OK);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only OK goes on to save; Cancel leaves the page as it is.
                MessageBoxResult mbr = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "Photo", MessageBoxButton.OKCancel);

                if (mbr == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, "Message", MessageBoxButton.OK);
            }

        }

        public void getStreamFromCanvas(UIElement cn)
        {
            try
            {
                // The bitmap takes the size recorded by the last layout, so it only contains the
                // postcard after a layout has run.
                var wb = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // An identity translation renders the element at its own origin.
                wb.Render(cn, new TranslateTransform());
                // Invalidate makes the rendered content part of the pixel buffer before it is
                // encoded.
                wb.Invalidate();

                var ms = new MemoryStream();
                // Encodes at the full canvas size with orientation 0 and quality 100.
                wb.SaveJpeg(ms, g_IntWidth, g_IntHeight, 0, 100);
                // Encoding leaves the stream position at the end, so it is rewound before
                // SavePicture reads it.
                ms.Seek(0, SeekOrigin.Begin);
                
                var ml = new MediaLibrary();                
                ml.SavePicture(strFilenm + ".jpg", ms);                
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavePhotoOK, "Message", MessageBoxButton.OK);

                // The next page receives the base name without ".jpg" through the "fn" query key.
                NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "Message", MessageBoxButton.OK);
            }
        }


    }
}
