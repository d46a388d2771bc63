/*
 * Turns a photo handed over through ImageStore into a postcard-style picture on canvas1 and saves
 * a rendered JPEG of it to the phone's media library. OnNavigatedTo reads the stream, the size
 * choice (ImgMsgStore.m_WhatSize) and the message (ImgMsgStore.m_EnterMsg). With a message,
 * CheckImageSize or UseSmallerSizeAfterChecking picks one of four Draw methods by orientation, and
 * that method lays out the photo, a date line, the message and a gray frame; without a message,
 * image1 alone is sized to a fixed canvas. Every path that completes sets g_IntWidth and
 * g_IntHeight to the canvas size, which getStreamFromCanvas uses as the bitmap and JPEG size.
 * Setup failures navigate back to MainPage, and drawing failures show a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media; // MediaLibrary
using System.IO;
using System.Windows.Resources;


namespace PostCard2U
{
    public partial class Photo_ViewAndMsg : PhoneApplicationPage
    {
        /// <summary>
        /// Decoded photo shared by image1 and by the Image elements the Draw methods create.
        /// </summary>
        private BitmapImage g_bmi;
        private Stream g_strm;
        private bool b_NoMsgPassIn;
        private string strPhotoSize, strMsgEnter;
        /// <summary>
        /// g_imgW and g_imgH first hold the photo's pixel size for the orientation checks, then the
        /// Draw methods overwrite them with the slot size. g_IntWidth and g_IntHeight are the pixel
        /// size of the saved JPEG, so they must match the canvas size set alongside them.
        /// </summary>
        private int g_imgW, g_imgH, g_IntWidth, g_IntHeight, FontSz = 33;


        public Photo_ViewAndMsg()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                // Clearing the canvas drops the elements a previous visit added, so drawn layouts
                // never stack up. image1 is added back as the first child so it is drawn beneath
                // anything added later.
                btnSave.Focus();
                canvas1.Children.Clear();
                canvas1.Children.Add(image1);
                // A null stream means no photo was handed over, and the else branch returns to the
                // main page.
                g_strm = ImageStore.image2Stream;

                if (g_strm != null)
                {
                    g_bmi = new BitmapImage();
                    g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;  

                    g_bmi.SetSource(ImageStore.image2Stream);
                    
                    // These pixel sizes only decide orientation. A wider-than-tall photo counts as
                    // landscape, a taller one as portrait, and equal sizes as square.
                    g_imgW = g_bmi.PixelWidth;
                    g_imgH = g_bmi.PixelHeight;

                    strPhotoSize = ImgMsgStore.m_WhatSize;
                    strMsgEnter = ImgMsgStore.m_EnterMsg;

                    // The comparison is exact and case-sensitive, so any other value, including
                    // null, takes the smaller sizes in the else branch.
                    if( strPhotoSize=="Default")
                    {                        
                        // Only an empty string counts as "no message". A null message is not equal
                        // to string.Empty, so it goes to the drawing path too.
                        if (strMsgEnter != string.Empty)
                        {
                            CheckImageSize();
                        }
                        else
                        {
                            b_NoMsgPassIn = true;

                            // Without a message, only image1 is shown and the canvas matches it.
                            // For example, a 3264x2448 photo is landscape and gets 1280x960, while
                            // a 2448x3264 photo gets 960x1280.
                            if (g_imgW > g_imgH)
                            {
                                canvas1.Width = 1280;
                                canvas1.Height = 960;
                                image1.Source = g_bmi;
                                image1.Width = 1280;
                                image1.Height = 960;
                                g_IntWidth = 1280;
                                g_IntHeight = 960;
                            }
                            else if (g_imgW < g_imgH)
                            {
                                canvas1.Width = 960;
                                canvas1.Height = 1280;
                                image1.Source = g_bmi;
                                image1.Width = 960;
                                image1.Height = 1280;
                                g_IntWidth = 960;
                                g_IntHeight = 1280;
                            }
                            else
                            {
                                // A square photo gets its own 1000x1000 size here. The message
                                // layouts instead treat square photos as landscape.
                                canvas1.Width = 1000;
                                canvas1.Height = 1000;
                                image1.Source = g_bmi;
                                image1.Width = 1000;
                                image1.Height = 1000;
                                g_IntWidth = 1000;
                                g_IntHeight = 1000;
                            }
                        }
                    }
                    else
                    {
                        if (strMsgEnter != string.Empty)
                        {
                            UseSmallerSizeAfterChecking();
                        }
                        else
                        {
                            // In the smaller size choice, landscape and square photos share
                            // 1024x770, and portrait photos get 720x1280.
                            b_NoMsgPassIn = true;

                            if (g_imgW > g_imgH)
                            {
                                canvas1.Width = 1024;
                                canvas1.Height = 770;
                                image1.Source = g_bmi;
                                image1.Width = 1024;
                                image1.Height = 770;
                                g_IntWidth = 1024;
                                g_IntHeight = 770;
                            }
                            else if (g_imgW < g_imgH)
                            {
                                canvas1.Width = 720;
                                canvas1.Height = 1280;
                                image1.Source = g_bmi;
                                image1.Width = 720;
                                image1.Height = 1280;
                                g_IntWidth = 720;
                                g_IntHeight = 1280;
                            }
                            else
                            {
                                canvas1.Width = 1024;
                                canvas1.Height = 770;
                                image1.Source = g_bmi;
                                image1.Width = 1024;
                                image1.Height = 770;
                                g_IntWidth = 1024;
                                g_IntHeight = 770;
                            }
                        }                        
                    }                                   
                }
                else
                {
                    this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));           
                }
            }
            catch (Exception ex)
            {
                // This catches any exception raised during setup, including a stream that cannot
                // be decoded, and returns to the main page.
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }   
        }

        /// <summary>
        /// Must run after g_imgW and g_imgH hold the photo's pixel size, because the Draw methods
        /// overwrite those fields. Square photos use the landscape layout.
        /// </summary>
        private void CheckImageSize()
        {
            try
            {
                if (g_imgW > g_imgH)
                {
                    DrawPhotoNow();
                }
                else if (g_imgW < g_imgH)
                {
                    DrawPortraitPhotoNow();
                }
                else
                {
                    DrawPhotoNow();
                }
            }
            catch (Exception ex)
            {
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }       
        }

        /// <summary>
        /// Draws the smaller landscape card on a 1024x770 canvas. The photo slot is 944x530 at
        /// (40,15), leaving 40 pixels on each side (40 + 944 + 40 = 1024). Uniform stretch fits the
        /// photo inside that slot without distortion.
        /// </summary>
        private void DrawSmallerPhotoNow()
        {
            string strFontFamily = "Verdana";
            Rectangle frame = new Rectangle();
            Image img = new Image();

            try
            {
                img.Stretch = Stretch.Uniform;
                img.Width = 944;
                img.Height = 530;

                g_imgW = 944;
                g_imgH = 530;

                img.Source = g_bmi;

                canvas1.Width = 1024;
                canvas1.Height = 770;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height; 

                frame.Width = 1024;
                frame.Height = 770;

                SolidColorBrush slBrush = new SolidColorBrush();
                slBrush.Color = Colors.Gray;


                frame.StrokeThickness = 4;
                frame.Stroke = slBrush;                

                TextBlock tb = new TextBlock();
                tb.Text = ImgMsgStore.m_EnterMsg;
                // Convert.ToInt32 throws on text that is not a number. The catch below then shows
                // the error message and the canvas keeps only image1.
                tb.FontSize = Convert.ToInt32(ImgMsgStore.m_WordFontSize);    
                tb.FontFamily = new FontFamily(strFontFamily);
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Foreground = new SolidColorBrush(Colors.Gray); 
                tb.Width = 944;  
                tb.Height = 140;

                TextBlock tb1 = new TextBlock();
                // Formatted with the current culture, so day and month names follow the phone's
                // language.
                tb1.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                tb1.FontSize = 21;
                tb1.FontFamily = new FontFamily("Arial");
                tb1.TextWrapping = TextWrapping.Wrap;
                tb1.Foreground = new SolidColorBrush(Colors.Gray);
                tb1.Width = 300;
                tb1.Height = 25;

                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 15);

                Canvas.SetLeft(tb1, 40);
                // Vertical stacking below the photo slot: the date starts at 530 + 35 = 565, and
                // the message starts at 530 + 75 = 605. With its height of 140, the message ends
                // at 745, inside the 770 canvas.
                Canvas.SetTop(tb1, img.Height + 35); 

                Canvas.SetLeft(tb, 40); 
                Canvas.SetTop(tb, img.Height + 75);

                Canvas.SetLeft(frame, 0);
                Canvas.SetTop(frame, 0);
                
                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img);
                canvas1.Children.Add(tb);
                canvas1.Children.Add(tb1);
                // The frame is added last, so its 4-pixel gray border is drawn above the photo and
                // text along the canvas edge.
                canvas1.Children.Add(frame);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Draws the default-size landscape card on a 1280x960 canvas. The 1142x800 slot sits at
        /// (69,15), leaving 69 pixels on each side (69 + 1142 + 69 = 1280).
        /// </summary>
        private void DrawPhotoNow()
        {
            string strFontFamily = "Verdana";
            Rectangle frame = new Rectangle();
            Image img = new Image();

            try
            {
                img.Stretch = Stretch.Uniform;
                img.Width = 1142;
                img.Height = 800;

                g_imgW = 1142;
                g_imgH = 800;

                img.Source = g_bmi;

                canvas1.Width = 1280; 
                canvas1.Height = 960;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                frame.Width = 1280; 
                frame.Height = 960; 

                SolidColorBrush slBrush = new SolidColorBrush();
                slBrush.Color = Colors.Gray;


                frame.StrokeThickness = 4;
                frame.Stroke = slBrush;

                TextBlock tb = new TextBlock();
                tb.Text = ImgMsgStore.m_EnterMsg;
                tb.FontSize = Convert.ToInt32(ImgMsgStore.m_WordFontSize);
                tb.FontFamily = new FontFamily(strFontFamily);
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Foreground = new SolidColorBrush(Colors.Gray);            
                tb.Width = 1142;
                tb.Height = 130;

                TextBlock tb1 = new TextBlock();
                tb1.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                tb1.FontSize = 20;
                tb1.FontFamily = new FontFamily("Arial");
                tb1.TextWrapping = TextWrapping.Wrap;
                tb1.Foreground = new SolidColorBrush(Colors.Gray);
                tb1.Width = 300;
                tb1.Height = 25;

                Canvas.SetLeft(img, 69);
                Canvas.SetTop(img, 15);

                Canvas.SetLeft(tb1, 69);
                // The date line starts at 800 + 25 = 825, and the message starts at 800 + 60 =
                // 860.
                Canvas.SetTop(tb1, img.Height + 25);

                Canvas.SetLeft(tb, 69);
                Canvas.SetTop(tb, img.Height + 60);

                Canvas.SetLeft(frame, 0);
                Canvas.SetTop(frame, 0);
                
                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img);
                canvas1.Children.Add(tb);
                canvas1.Children.Add(tb1);
                canvas1.Children.Add(frame);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Draws the smaller portrait card on a 720x1280 canvas. The 640x1067 slot sits at (40,15),
        /// leaving 40 pixels on each side.
        /// </summary>
        private void DrawSmallerPortraitPhotoNow()
        {
            string strFontFamily = "Verdana";
            Rectangle frame = new Rectangle();
            Image img = new Image();

            try
            {
                img.Stretch = Stretch.Uniform;
                img.Width = 640;
                img.Height = 1067;

                g_imgW = 640;
                g_imgH = 1067;

                img.Source = g_bmi;

                TextBlock tb = new TextBlock();
                tb.Text = ImgMsgStore.m_EnterMsg;
                tb.FontSize = Convert.ToInt32(ImgMsgStore.m_WordFontSize);
                tb.FontFamily = new FontFamily(strFontFamily);
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Foreground = new SolidColorBrush(Colors.Gray);
                tb.Width = 640;
                tb.Height = 100;

                TextBlock tb1 = new TextBlock();
                tb1.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                tb1.FontSize = 21;
                tb1.FontFamily = new FontFamily("Arial");
                tb1.TextWrapping = TextWrapping.Wrap;
                tb1.Foreground = new SolidColorBrush(Colors.Gray);
                tb1.Width = 300;
                tb1.Height = 25;                

                canvas1.Width = 720;
                canvas1.Height = 1280;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                frame.Width = 720;
                frame.Height = 1280;

                SolidColorBrush slBrush = new SolidColorBrush();
                slBrush.Color = Colors.Gray;


                frame.StrokeThickness = 4;
                frame.Stroke = slBrush;

                Canvas.SetLeft(img, 40);
                Canvas.SetTop(img, 15);

                Canvas.SetLeft(tb1, 40);
                // The date starts at 1067 + 35 = 1102. The message starts at 1067 + 75 = 1142 and
                // ends at 1242 given its height of 100.
                Canvas.SetTop(tb1, img.Height + 35);

                Canvas.SetLeft(tb, 40);
                Canvas.SetTop(tb, img.Height + 75);

                Canvas.SetLeft(frame, 0);
                Canvas.SetTop(frame, 0);
                
                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img);
                canvas1.Children.Add(tb);
                canvas1.Children.Add(tb1);
                canvas1.Children.Add(frame);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Draws the default-size portrait card on a 960x1280 canvas. The 830x1104 slot sits at
        /// (65,15), leaving 65 pixels on each side. Unlike the other three layouts, the message
        /// here uses Arial.
        /// </summary>
        private void DrawPortraitPhotoNow()
        {   
            Rectangle frame = new Rectangle();
            Image img = new Image();

            try
            {
                img.Stretch = Stretch.Uniform;
                img.Width = 830;
                img.Height = 1104;

                g_imgW = 830;
                g_imgH = 1104;

                img.Source = g_bmi;

                TextBlock tb = new TextBlock();
                tb.Text = ImgMsgStore.m_EnterMsg;
                tb.FontSize = Convert.ToInt32(ImgMsgStore.m_WordFontSize);
                tb.FontFamily = new FontFamily("Arial");
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Foreground = new SolidColorBrush(Colors.Gray);
                tb.Width = 830;
                tb.Height = 120;

                TextBlock tb1 = new TextBlock();
                tb1.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                tb1.FontSize = 20;
                tb1.FontFamily = new FontFamily("Arial");
                tb1.TextWrapping = TextWrapping.Wrap;
                tb1.Foreground = new SolidColorBrush(Colors.Gray);
                tb1.Width = 300;
                tb1.Height = 25;

                canvas1.Width = 960;
                canvas1.Height = 1280;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                frame.Width = 960;
                frame.Height = 1280;

                SolidColorBrush slBrush = new SolidColorBrush();
                slBrush.Color = Colors.Gray;


                frame.StrokeThickness = 4;
                frame.Stroke = slBrush;

                Canvas.SetLeft(img, 65);
                Canvas.SetTop(img, 15);

                Canvas.SetLeft(tb1, 65);
                // The date starts at 1104 + 35 = 1139, and the message starts at 1104 + 75 = 1179.
                Canvas.SetTop(tb1, img.Height + 35);

                Canvas.SetLeft(tb, 65);
                Canvas.SetTop(tb, img.Height + 75);

                Canvas.SetLeft(frame, 0);
                Canvas.SetTop(frame, 0);
                
                canvas1.Background = new SolidColorBrush(Colors.White);

                canvas1.Children.Add(img);
                canvas1.Children.Add(tb);
                canvas1.Children.Add(tb1);
                canvas1.Children.Add(frame);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Uses the same orientation rule as CheckImageSize, including square as landscape, but
        /// picks the smaller layouts. It too must run before g_imgW and g_imgH are overwritten.
        /// </summary>
        private void UseSmallerSizeAfterChecking()
        {
            try
            {
                if (g_imgW > g_imgH)
                {
                    DrawSmallerPhotoNow();
                }
                else if (g_imgW < g_imgH)
                {
                    DrawSmallerPortraitPhotoNow();
                }
                else
                {
                    DrawSmallerPhotoNow();
                }
            }
            catch (Exception ex)
            {
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }          
        }

        /// <summary>
        /// Asks for confirmation first. Nothing is rendered or saved unless the user picks OK.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    // Both branches render the same canvas, with or without a message. Any
                    // exception from the confirmation dialog lands in the catch and shows the save
                    // error.
                    if (strMsgEnter == string.Empty)
                    {
                        getStreamFromCanvas(this.canvas1);
                    }
                    else
                    {
                        getStreamFromCanvas(this.canvas1);
                    }
                }              
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Renders the given element into a bitmap of g_IntWidth x g_IntHeight, encodes it as JPEG,
        /// stores it in the media library, and then navigates to the notification page. If
        /// OnNavigatedTo has not set the size fields, they are still zero.
        /// </summary>
        public void getStreamFromCanvas(UIElement cn)
        {
            try
            {
                System.DateTime now = System.DateTime.Now;

                string strToday = String.Format("{0:ddd, MMM d, yyyy}", now);
                string hr = String.Format("{0:00}", now.Hour);
                string mn = String.Format("{0:00}", now.Minute);
                string se = String.Format("{0:00}", now.Second);

                // The name has one-second resolution. For example, a save at 14:05:09 yields
                // "Draw_" + the formatted date + "_14_05_09".
                string strFilenm = "Draw_" + strToday + "_" + hr + "_" + mn + "_" + se;
                
                WriteableBitmap bitmap = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // The empty TranslateTransform renders the element at its own origin. Invalidate
                // is required before the rendered pixels are read by SaveJpeg.
                bitmap.Render(cn, new TranslateTransform());
                bitmap.Invalidate();

                MemoryStream ms = new MemoryStream();
                // Saves at full canvas size, with orientation 0 and quality 100.
                bitmap.SaveJpeg(ms, g_IntWidth, g_IntHeight, 0, 100);
                // The stream position is at its end after encoding. Rewinding lets SavePicture
                // read the whole JPEG.
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                MediaLibrary ml = new MediaLibrary();
                ml.SavePicture(strFilenm + ".jpg", ms);

                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavePhotoOK, "", MessageBoxButton.OK);

                // The file name without ".jpg" is passed to the next page as the fn query
                // parameter.
                this.NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
            }
            catch (Exception ex)
            {
                // Any failure in rendering, encoding, saving or navigation only shows a retry
                // message, and the page stays as it is.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
    }
}
