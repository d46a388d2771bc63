/*
 * Shows a chosen photo on a canvas with a user message and today's date over it, then saves the
 * result as a JPEG in the phone's media library. OnNavigatedTo reads the font size from the "fz"
 * query value, builds a file name and calls CheckImageSize. CheckImageSize decodes
 * ImageStore.imageStream, picks a canvas size from the image orientation and
 * ColorStore.strCanvasSize, and calls DrawPhotoNow or DrawPortraitPhotoNow. The draw methods fill
 * the canvas and record its size in g_IntWidth and g_IntHeight. The save button then renders the
 * canvas at that size under strFilenm. Failures while loading send the user back to MainPage, and
 * failures while drawing or saving show a retry message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;
using PostCard2U.Resources;

namespace PostCard2U
{
    /// <summary>
    /// This page will Draw a space in a landscape bitmap(temporary not in use) image and will add watermark texts. Then saves it to image library.
    /// </summary>
    public partial class PhotoWaterMarkMsgDraw : PhoneApplicationPage
    {
        /// <summary>
        /// Base name for the saved picture, without extension. It is set in OnNavigatedTo, used by
        /// getStreamFromCanvas as the media library name, and passed on as the "fn" query value.
        /// </summary>
        string strFilenm;
        /// <summary>
        /// Size of the bitmap rendered on save, copied from the canvas by whichever draw method
        /// ran. Both stay 0 until a draw method has run.
        /// </summary>
        int g_IntWidth, g_IntHeight;
        /// <summary>
        /// Canvas size chosen by CheckImageSize from the image orientation and
        /// ColorStore.strCanvasSize. It is one of 800x480, 1024x770, 480x800 or 770x1024.
        /// </summary>
        int intUserCanvasWidth;
        int intUserCanvasHeight;
        /// <summary>
        /// Decoded source image, created in CheckImageSize and shown by both draw methods.
        /// </summary>
        BitmapImage g_bmi;
        /// <summary>
        /// Raw "fz" query value, parsed into intFontsize and used as the message font size.
        /// </summary>
        string strFontSize;
        int intFontsize;
        /// <summary>
        /// Copied from ColorStore.strPosition and compared against seven exact labels. Any other
        /// value, including null, gets the same placement as "Center".
        /// </summary>
        string strWMPassInPosition;

        /// <summary>
        /// Constructor of the class, Initializes all the components in this page
        /// </summary>
        public PhotoWaterMarkMsgDraw()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on each arrival at the page. Any exception here, including one thrown inside the
        /// setup, sends the user to MainPage.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                // Sets the page's supported orientations to landscape on every arrival, whether
                // the image turns out landscape or portrait.
                SupportedOrientations = SupportedPageOrientation.Landscape;

                // If "fz" is absent, strFontSize keeps its earlier value. On a first visit that
                // value is null, so Int32.Parse below throws and the catch navigates to MainPage.
                if (this.NavigationContext.QueryString.ContainsKey("fz"))
                {
                    this.strFontSize = NavigationContext.QueryString["fz"];
                }
                
                Random randomNumber = new Random();
                // Next(1, 100) gives a value from 1 to 99, so two saves on the same day can still
                // get the same name.
                int RandomvalueforFilename = randomNumber.Next(1, 100);

                intFontsize = Int32.Parse(strFontSize);

                // The name is "WM_" plus the abbreviated day name, abbreviated month, day and
                // four-digit year in the current culture, then "_" and the random number.
                strFilenm = "WM_" + string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + RandomvalueforFilename;

                strWMPassInPosition = ColorStore.strPosition;

                // Removes the photo, text and border children added by an earlier draw and keeps
                // image1, so a repeat visit doesn't stack a second set of children.
                canvas1.Children.Clear();
                canvas1.Children.Add(image1);
                CheckImageSize();
            }
            catch (Exception)
            {
               NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Chooses the canvas size and drawing method. A null stream or any exception sends the
        /// user to MainPage.
        /// </summary>
        private void CheckImageSize()
        {
            try
            {
                Stream streamImage = ImageStore.imageStream;

                if (streamImage != null)
                {
                    g_bmi = new BitmapImage();
                    // With CreateOptions set to None, the image is decoded at SetSource, so
                    // PixelWidth and PixelHeight are already filled in on the next lines.
                    g_bmi.CreateOptions = BitmapCreateOptions.None;
                    g_bmi.SetSource(streamImage);

                    int width = g_bmi.PixelWidth;
                    int height = g_bmi.PixelHeight;
                    // Shows the decoded pixel size to the user before anything is drawn.
                    MessageBox.Show("This image has :  Pixel W : " + width.ToString() + "  H :" + height.ToString());

                    // Landscape images get 800x480 when strCanvasSize is "M". Any other value,
                    // including null, gives 1024x770.
                    if (width > height)
                    {
                        // Because this is a landscape image
                        // we have to check the user selected image size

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
                        // Because this is a Portrait image
                        // we have to check the user selected image size

                        if (ColorStore.strCanvasSize == "M")
                        {
                            // Portrait images get the same sizes with width and height swapped:
                            // 480x800 for "M", otherwise 770x1024.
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
                        // A square image takes the landscape path at 800x480 whatever
                        // strCanvasSize holds, so it is stretched to 5:3.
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
            catch (Exception)
            {
               NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Lays out a landscape canvas from bottom to top: the photo stretched to the full canvas,
        /// the message, the date and a gray border. Both the box size and the offsets depend on
        /// whether the canvas is 800 or 1024 wide.
        /// </summary>
        private void DrawPhotoNow()
        {
            try
            {
                Rectangle r = new Rectangle();
                Image chosenPhoto = new Image();
                // Stretch.Fill scales the photo to the canvas size without keeping its aspect
                // ratio.
                chosenPhoto.Stretch = Stretch.Fill;
                chosenPhoto.Width = intUserCanvasWidth;
                chosenPhoto.Height = intUserCanvasHeight;
                chosenPhoto.Source = g_bmi;

                canvas1.Width = intUserCanvasWidth;
                canvas1.Height = intUserCanvasHeight;

                // getStreamFromCanvas needs these values to size the rendered bitmap, so saving
                // must come after this method.
                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                r.Width = intUserCanvasWidth;
                r.Height = intUserCanvasHeight;

                SolidColorBrush scb1 = new SolidColorBrush();
                scb1.Color = Colors.Gray;


                r.StrokeThickness = 3;
                r.Stroke = scb1;

                ImageBrush m_imageBrush = new ImageBrush();
                m_imageBrush.ImageSource = chosenPhoto.Source;

                canvas1.Background = m_imageBrush;

                // Midpoints used to place the message. For 800x480 they are 400 and 240, and for
                // 1024x770 they are 512 and 385 (integer division).
                int intMHeight = intUserCanvasHeight / 2;
                int intMWidth = intUserCanvasWidth / 2;

                TextBlock lblMsg = new TextBlock();

                lblMsg.Text = ColorStore.m_EnterMsg;
                lblMsg.FontSize = intFontsize;
                lblMsg.FontFamily = new FontFamily("Arial");
                lblMsg.TextWrapping = System.Windows.TextWrapping.Wrap;
                lblMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                TextBlock lblTimeStamp = new TextBlock();
                lblTimeStamp.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                lblTimeStamp.FontSize = 21;
                lblTimeStamp.FontFamily = new FontFamily("Arial");
                lblTimeStamp.TextWrapping = System.Windows.TextWrapping.Wrap;
                lblTimeStamp.Foreground = new SolidColorBrush(ColorStore.m_Color);

                lblTimeStamp.Width = 200;
                lblTimeStamp.Height = 40;

                Canvas.SetLeft(lblTimeStamp, 40);
                // Puts the date 40 pixels above the bottom edge, at top 440 on an 800x480 canvas.
                Canvas.SetTop(lblTimeStamp, intUserCanvasHeight - 40);

                // Tells the 800-wide canvas (below 900) from the 1024-wide one. On 800x480 the
                // message box is 360x120. "Center" puts its left edge at 400-80=320 and its top at
                // 240. The bottom positions use top 240+100=340.
                if (intUserCanvasWidth < 900)
                {
                    lblMsg.Width = 360;
                    lblMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 80);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        // For the right positions the box starts at the midpoint, so on 800 it
                        // spans 400 to 760. Right alignment pushes the text to that edge, leaving
                        // a 40-pixel margin that matches the left positions.
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 80);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, intMHeight + 100);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 80);
                        Canvas.SetTop(lblMsg, intMHeight + 100);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, intMHeight + 100);
                    }
                    else
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 80);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                }

                else
                {
                    // On 1024x770 the box is 450x120. "Center" gives left 512-100=412 and top 385.
                    // The bottom positions use top 385+180=565, and the right box spans 512 to
                    // 962.
                    lblMsg.Width = 450;
                    lblMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, intMHeight + 180);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight + 180);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, intMHeight + 180);
                    }
                    else
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                }
                // The border rectangle is the same size as the canvas and sits at its origin, so
                // its gray stroke outlines the whole picture.
                Canvas.SetLeft(r, 0);
                Canvas.SetTop(r, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);
                // The order children are added sets the stacking: the photo at the bottom, then
                // the message and date, then the border on top.
                canvas1.Children.Add(chosenPhoto);
                canvas1.Children.Add(lblMsg);
                canvas1.Children.Add(lblTimeStamp);
                canvas1.Children.Add(r);
            }
            catch (Exception)
            {
                // Any failure while building the layout leaves the canvas only partly filled and
                // shows a retry message.
                MessageBox.Show(AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// The portrait version of DrawPhotoNow, with a thicker border, a 50-pixel date offset and
        /// its own box sizes and offsets for canvases 480 and 770 wide.
        /// </summary>
        private void DrawPortraitPhotoNow()
        {
            try
            {
                Rectangle r = new Rectangle();
                Image chosenPhoto = new Image();
                chosenPhoto.Stretch = Stretch.Fill;
                chosenPhoto.Width = intUserCanvasWidth;
                chosenPhoto.Height = intUserCanvasHeight;
                chosenPhoto.Source = g_bmi;

                canvas1.Width = intUserCanvasWidth;
                canvas1.Height = intUserCanvasHeight;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                r.Width = intUserCanvasWidth;
                r.Height = intUserCanvasHeight;

                SolidColorBrush scb1 = new SolidColorBrush();
                scb1.Color = Colors.Gray;


                r.StrokeThickness = 4;
                r.Stroke = scb1;

                ImageBrush m_imageBrush = new ImageBrush();
                m_imageBrush.ImageSource = chosenPhoto.Source;

                canvas1.Background = m_imageBrush;

                // g_IntHeight and g_IntWidth equal the canvas size here. For 480x800 the midpoints
                // are 240 and 400, and for 770x1024 they are 385 and 512.
                int intMHeight = g_IntHeight / 2;
                int intMWidth = g_IntWidth / 2;

                TextBlock lblMsg = new TextBlock();

                lblMsg.Text = ColorStore.m_EnterMsg;
                lblMsg.FontSize = intFontsize;
                lblMsg.FontFamily = new FontFamily("Arial");
                lblMsg.TextWrapping = System.Windows.TextWrapping.Wrap;
                lblMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);

                TextBlock lblTimeStamp = new TextBlock();
                lblTimeStamp.Text = String.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                // No font family is set for the date here, so it uses the default font instead of
                // Arial.
                lblTimeStamp.FontSize = 22;
                lblTimeStamp.TextWrapping = System.Windows.TextWrapping.Wrap;
                lblTimeStamp.Foreground = new SolidColorBrush(ColorStore.m_Color);

                lblTimeStamp.Width = 200;
                lblTimeStamp.Height = 40;

                Canvas.SetLeft(lblTimeStamp, 40);
                // Puts the date 50 pixels above the bottom edge, at top 750 on a 480x800 canvas.
                Canvas.SetTop(lblTimeStamp, intUserCanvasHeight - 50);

                // Tells the 480-wide canvas (below 600) from the 770-wide one. On 480x800 the box
                // is 220x120. "Center" gives left 240-100=140 and top 400. The bottom positions
                // use top 400+200=600, and the right box spans 240 to 460.
                if (intUserCanvasWidth < 600)
                {
                    lblMsg.Width = 220;
                    lblMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, intMHeight + 200);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight + 200);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, intMHeight + 200);
                    }
                    else
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                }

                else
                {
                    // On 770x1024 the box is 350x120. "Center" gives left 385-100=285 and top 512.
                    // The bottom positions use top 512+250=762, and the right box spans 385 to
                    // 735.
                    lblMsg.Width = 350;
                    lblMsg.Height = 120;

                    if (strWMPassInPosition == "Top Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Top Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, 40);
                    }
                    else if (strWMPassInPosition == "Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                    else if (strWMPassInPosition == "Bottom Left")
                    {
                        Canvas.SetLeft(lblMsg, 40);
                        Canvas.SetTop(lblMsg, intMHeight + 250);
                    }
                    else if (strWMPassInPosition == "Bottom Center")
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight + 250);
                    }
                    else if (strWMPassInPosition == "Bottom Right")
                    {
                        lblMsg.TextAlignment = TextAlignment.Right;
                        Canvas.SetLeft(lblMsg, intMWidth);
                        Canvas.SetTop(lblMsg, intMHeight + 250);
                    }
                    else
                    {
                        Canvas.SetLeft(lblMsg, intMWidth - 100);
                        Canvas.SetTop(lblMsg, intMHeight);
                    }
                }
                Canvas.SetLeft(r, 0);
                Canvas.SetTop(r, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);
                canvas1.Children.Add(chosenPhoto);
                canvas1.Children.Add(lblMsg);
                canvas1.Children.Add(lblTimeStamp);
                canvas1.Children.Add(r);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Saves only after the user confirms with OK. Cancel leaves the canvas as it is.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult mBox = MessageBox.Show(AppResources.MsgWantToSavePhoto,"", MessageBoxButton.OKCancel);

                if (mBox == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }               
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgSavingErr, "", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Renders the element into a bitmap of g_IntWidth by g_IntHeight and encodes it as JPEG at
        /// quality 100. It stores the result in the media library as strFilenm plus ".jpg", then
        /// moves to the notification page with the same name. Any failure shows a retry message and
        /// stays on this page.
        /// </summary>
        public void getStreamFromCanvas(UIElement cn)
        {
            try               
            {
                var output = new WriteableBitmap(g_IntWidth, g_IntHeight);
                // The empty TranslateTransform renders the canvas at its own origin. Invalidate
                // then writes the rendered content into the bitmap's pixel buffer, which SaveJpeg
                // reads.
                output.Render(cn, new TranslateTransform());
                output.Invalidate(); // update buffer

                MemoryStream saveStream = new System.IO.MemoryStream();
                output.SaveJpeg(saveStream, g_IntWidth, g_IntHeight, 0, 100);
                // SaveJpeg leaves the stream position at the end, so it is rewound for SavePicture
                // to read the whole image.
                saveStream.Seek(0, SeekOrigin.Begin);
                MediaLibrary mediaLibrary = new MediaLibrary();

                mediaLibrary.SavePicture(strFilenm + ".jpg", saveStream);
                MessageBox.Show(AppResources.MsgSavePhotoOK, "", MessageBoxButton.OK);

                // The name goes into the query string as it is, so the next page can find the
                // picture just saved.
                NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
              
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
    }
}
