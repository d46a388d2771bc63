/*
 * Builds a watermarked postcard from a photo that other pages have placed in ImageStore and
 * ColorStore, then saves it as a JPEG to the phone's media library. OnNavigatedTo reads the font
 * size from the query string, makes a file name and then calls CheckImageSize. CheckImageSize
 * picks a canvas size from the photo's shape and the stored canvas-size choice, then hands off to
 * the landscape or portrait drawing method. Both drawing methods fill canvas1 with the photo, the
 * message, a date stamp and a border, and record the canvas size that getStreamFromCanvas later
 * uses to render and save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using System.IO;
using Microsoft.Xna.Framework.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;

namespace PostCard2U
{
    public partial class PhotoWaterMarkMsgDraw2 : PhoneApplicationPage
    {
        /// <summary>
        /// Base name for the saved picture and the value passed on as "fn"; set in OnNavigatedTo as
        /// "WM_" plus today's date plus a number from 1 to 99.
        /// </summary>
        string strFilenm = "";
        /// <summary>
        /// Canvas size recorded by the drawing methods; getStreamFromCanvas sizes the rendered
        /// bitmap and the JPEG from these, so a drawing method must have run first.
        /// </summary>
        int g_IntWidth = 0;
        int g_IntHeight = 0;
        /// <summary>
        /// Target canvas size chosen in CheckImageSize from the photo's orientation and
        /// ColorStore.strCanvasSize.
        /// </summary>
        Int32 intUserCanvasWidth = 0;
        Int32 intUserCanvasHeight = 0;
        /// <summary>
        /// Decoded photo from ImageStore.imageStream, shared by CheckImageSize (to measure it) and
        /// the drawing methods (as the Image source).
        /// </summary>
        BitmapImage g_bmi;
        /// <summary>
        /// Raw "fz" query value; it stays empty when the key is missing, and Int32.Parse then
        /// throws, so the catch returns to MainPage.
        /// </summary>
        String strFontSize = "";
        Int32 intFontsize = 0;
        /// <summary>
        /// Named watermark position copied from ColorStore.strPosition; the drawing methods match
        /// it against fixed strings such as "Top Left", and any other value falls to the centre
        /// layout.
        /// </summary>
        String strWMPassInPosition;
        public PhotoWaterMarkMsgDraw2()
        {
            InitializeComponent();

        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Any failure here, including a missing or non-numeric "fz", sends the user back to
            // MainPage.
            try
            {
                this.SupportedOrientations = SupportedPageOrientation.Landscape;

                btnSave.Focus();

                if (NavigationContext.QueryString.ContainsKey("fz"))
                {
                    strFontSize = NavigationContext.QueryString["fz"];
                }

                // Random.Next(1, 100) excludes its upper bound, so the suffix is 1 to 99.
                Random rnd = new Random();
                int iRndNum = rnd.Next(1, 100);

                intFontsize = Int32.Parse(strFontSize);

                strFilenm = "WM_" + string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + iRndNum;
                strWMPassInPosition = ColorStore.strPosition;

                // Cleared before drawing so that returning to this page does not stack a second
                // set of elements on the canvas.
                canvas1.Children.Clear();
                CheckImageSize();
            }
            catch (Exception ex)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }

        }

        /// <summary>
        /// Loads the shared photo stream into g_bmi and compares pixel width and height to choose a
        /// canvas size and a drawing method; a null stream or any exception goes back to MainPage.
        /// </summary>
        private void CheckImageSize()
        {
            try
            {
                Stream streamImage = ImageStore.imageStream;

                if (streamImage != null)
                {
                    g_bmi = new BitmapImage();
                    g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;

                    g_bmi.SetSource(streamImage);

                    Int32 width;
                    Int32 height;
                    width = g_bmi.PixelWidth;
                    height = g_bmi.PixelHeight;

                    // Wider than tall: "M" gives 800x480, and any other size choice gives
                    // 1024x770.
                    if (width > height)
                    {
                        if (ColorStore.strCanvasSize == "M")
                        {
                            intUserCanvasWidth = 800;
                            intUserCanvasHeight = 480;
                        }
                        else
                        {
                            intUserCanvasWidth = 1024;
                            intUserCanvasHeight = 770;
                        }
                        DrawPhotoNow();
                    }
                    else if (width < height)
                    {
                        if (ColorStore.strCanvasSize == "M")
                        {
                            intUserCanvasWidth = 480;
                            intUserCanvasHeight = 800;
                        }
                        else
                        {
                            intUserCanvasWidth = 770;
                            intUserCanvasHeight = 1024;
                        }
                        DrawPortraitPhotoNow();
                    }
                    else
                    {
                        intUserCanvasWidth = 800;
                        intUserCanvasHeight = 480;
                        DrawPhotoNow();
                    }
                }
                else
                {
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch (Exception we)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Lays out a landscape canvas: the photo stretched to the full canvas, the message placed
        /// by strWMPassInPosition, a date stamp at the lower left, and a gray border on top.
        /// </summary>
        private void DrawPhotoNow()
        {
            try
            {
                Rectangle newRect1 = new Rectangle();
               
                Image chosenPhoto = new Image();
                chosenPhoto.Stretch = Stretch.Fill;
                chosenPhoto.Width = intUserCanvasWidth;
                chosenPhoto.Height = intUserCanvasHeight;
                chosenPhoto.Source = g_bmi;

                canvas1.Width = intUserCanvasWidth;
                canvas1.Height = intUserCanvasHeight;

                // Recorded for getStreamFromCanvas, which renders the canvas at exactly this size.
                g_IntWidth = (Int32)canvas1.Width;
                g_IntHeight = (Int32)canvas1.Height;

                newRect1.Width = intUserCanvasWidth;
                newRect1.Height = intUserCanvasHeight;

                SolidColorBrush solidBrush = new SolidColorBrush();
                solidBrush.Color = Colors.Gray;

                newRect1.StrokeThickness = 3;
                newRect1.Stroke = solidBrush;

                ImageBrush br = new ImageBrush();
                br.ImageSource = chosenPhoto.Source;

                // Replaced by a white brush further down, so the photo shows through the Image
                // child and not through this background.
                canvas1.Background = br;

                Int32 intMHeight;
                Int32 intMWidth;

                // Canvas midpoints used to place the message; for 800x480 they are 400 and 240,
                // and for 1024x770 they are 512 and 385.
                intMHeight = intUserCanvasHeight / 2;
                intMWidth = intUserCanvasWidth / 2;

                TextBlock newTextMsg = new TextBlock();
                newTextMsg.Text = ColorStore.m_EnterMsg;
                newTextMsg.FontSize = intFontsize;
                newTextMsg.FontFamily = new FontFamily("Arial");
                newTextMsg.TextWrapping = TextWrapping.Wrap;
                newTextMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                TextBlock newTime = new TextBlock();
                newTime.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                newTime.FontSize = 21;
                newTime.FontFamily = new FontFamily("Arial");
                newTime.TextWrapping = TextWrapping.Wrap;
                newTime.Foreground = new SolidColorBrush(ColorStore.m_Color);
                newTime.Width = 230;
                newTime.Height = 40;
                Canvas.SetLeft(newTime, 40);
                // Pinned 40 pixels above the bottom edge, at 440 on a 480-high canvas and 730 on a
                // 770-high one.
                Canvas.SetTop(newTime, (intUserCanvasHeight - 40));

                // Splits the two landscape sizes: 800 uses a 360-wide message box and 1024 uses
                // 450.
                if (intUserCanvasWidth < 900)
                {
                    newTextMsg.Width = 360;
                    newTextMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        // On 800x480 the box starts at 400 - 80 = 320.
                        Canvas.SetLeft(newTextMsg, intMWidth - 80);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        // Right positions start the box at the midpoint and right-align the text
                        // within it; on 800 wide the box runs from 400 to 760, leaving 40 at the
                        // right edge.
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 80);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        // Bottom rows sit 100 below the midpoint, at 340 on a 480-high canvas, so
                        // the 120-high box ends at 460, above the bottom edge.
                        Canvas.SetTop(newTextMsg, intMHeight + 100);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 80);
                        Canvas.SetTop(newTextMsg, intMHeight + 100);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, intMHeight + 100);
                    }
                    else
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 80);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                }
                else
                {
                    newTextMsg.Width = 450;
                    newTextMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        // On 1024x770 the box starts at 512 - 100 = 412.
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        // The 450-wide box runs from 512 to 962, so right-aligned text ends 62
                        // from the edge.
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        // Bottom rows sit at 385 + 180 = 565, so the 120-high box ends at 685.
                        Canvas.SetTop(newTextMsg, intMHeight + 180);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight + 180);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, intMHeight + 180);
                    }
                    else
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }

                }


                Canvas.SetLeft(newRect1, 0);
                Canvas.SetTop(newRect1, 0);
              
                // Added in this order so the message and date draw over the photo, and the
                // unfilled border rectangle draws last, over everything.
                canvas1.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
                canvas1.Children.Add(chosenPhoto);
                canvas1.Children.Add(newTextMsg);
                canvas1.Children.Add(newTime);
                canvas1.Children.Add(newRect1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Portrait version of DrawPhotoNow, with the same layout steps but its own box widths,
        /// offsets and date placement for the 480x800 and 770x1024 canvases.
        /// </summary>
        private void DrawPortraitPhotoNow()
        {
            try
            {
                Rectangle newRect1 = new Rectangle();
                
                Image chosenPhoto = new Image();
                chosenPhoto.Stretch = Stretch.Fill;
                chosenPhoto.Width = intUserCanvasWidth;
                chosenPhoto.Height = intUserCanvasHeight;
                chosenPhoto.Source = g_bmi;

                canvas1.Width = intUserCanvasWidth;
                canvas1.Height = intUserCanvasHeight;

                g_IntWidth = (Int32)canvas1.Width;
                g_IntHeight = (Int32)canvas1.Height;

                newRect1.Width = intUserCanvasWidth;
                newRect1.Height = intUserCanvasHeight;

                SolidColorBrush solidBrush = new SolidColorBrush();
                solidBrush.Color = Colors.Gray;

                newRect1.StrokeThickness = 4;
                newRect1.Stroke = solidBrush;

                ImageBrush br = new ImageBrush();
                br.ImageSource = chosenPhoto.Source;

                canvas1.Background = br;

                int intMHeight;
                int intMWidth;

                // Taken from g_IntWidth and g_IntHeight, which equal the chosen canvas size here:
                // 240 and 400 for 480x800, 385 and 512 for 770x1024.
                intMHeight = g_IntHeight / 2;
                intMWidth = g_IntWidth / 2;

                TextBlock newTextMsg = new TextBlock();
                newTextMsg.Text = ColorStore.m_EnterMsg;
                newTextMsg.FontSize = intFontsize;
                newTextMsg.FontFamily = new FontFamily("Arial");
                newTextMsg.TextWrapping = TextWrapping.Wrap;
                newTextMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                TextBlock newTime = new TextBlock();
                newTime.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                newTime.FontSize = 22;
                newTime.TextWrapping = TextWrapping.Wrap;
                newTime.Foreground = new SolidColorBrush(ColorStore.m_Color);
                newTime.Width = 200;
                newTime.Height = 40;
                Canvas.SetLeft(newTime, 40);
                // Pinned 50 above the bottom edge, at 750 on an 800-high canvas.
                Canvas.SetTop(newTime, (intUserCanvasHeight - 50));

                // Splits the two portrait sizes: 480 wide uses a 220-wide box and 770 uses 350.
                if (intUserCanvasWidth < 600)
                {
                    newTextMsg.Width = 220;
                    newTextMsg.Height = 120;


                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        // On 480 wide the box runs from 240 to 460, 20 from the right edge.
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        // Bottom rows sit at 400 + 200 = 600, so the box ends at 720, above the
                        // date stamp at 750.
                        Canvas.SetTop(newTextMsg, intMHeight + 200);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight + 200);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, intMHeight + 200);
                    }
                    else
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                }
                else
                {
                    newTextMsg.Width = 350;
                    newTextMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        // On 770 wide the box runs from 385 to 735.
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(newTextMsg, 40);
                        // Bottom rows sit at 512 + 250 = 762, so the box ends at 882 on the
                        // 1024-high canvas.
                        Canvas.SetTop(newTextMsg, intMHeight + 250);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight + 250);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        newTextMsg.TextAlignment = System.Windows.TextAlignment.Right;
                        Canvas.SetLeft(newTextMsg, intMWidth);
                        Canvas.SetTop(newTextMsg, intMHeight + 250);
                    }
                    else
                    {
                        Canvas.SetLeft(newTextMsg, intMWidth - 100);
                        Canvas.SetTop(newTextMsg, intMHeight);
                    }

                }

                Canvas.SetLeft(newRect1, 0);
                Canvas.SetTop(newRect1, 0);
              
                canvas1.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
                canvas1.Children.Add(chosenPhoto);
                canvas1.Children.Add(newTextMsg);
                canvas1.Children.Add(newTime);
                canvas1.Children.Add(newRect1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Asks for confirmation and saves only on OK; errors from getStreamFromCanvas are caught
        /// there, so this handler's catch covers only the dialog.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var messageBoxResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr);
            }
        }

        /// <summary>
        /// Renders the element into a bitmap of the recorded canvas size, encodes it as JPEG at
        /// quality 100 and adds it to the media library under strFilenm, then opens the
        /// notification page with the same name.
        /// </summary>
        public void getStreamFromCanvas(UIElement cn)
        {
            try
            {
                var bmp = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // An empty TranslateTransform renders the element at its own origin, with no
                // offset.
                bmp.Render(cn, new TranslateTransform());
                // Invalidate makes the bitmap redraw with the rendered content before it is
                // encoded.
                bmp.Invalidate();
                var ms = new MemoryStream();
                bmp.SaveJpeg(ms, g_IntWidth, g_IntHeight, 0, 100);
                // Rewound because SaveJpeg leaves the position at the end and SavePicture reads
                // from the current position.
                ms.Seek(0, SeekOrigin.Begin);

                MediaLibrary ml = new MediaLibrary();

                ml.SavePicture((strFilenm + ".jpg"), ms);

                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavePhotoOK);

                NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }

        }
    }
}
