/*
 * Builds a postcard on canvas1 from a picked photo in ImageStore.imageStream, the message text and
 * colour in ColorStore, and a font size from the fz query parameter. OnNavigatedTo prepares the
 * file name and resets the canvas. CheckImageSize then decodes the photo and picks a landscape or
 * portrait layout. The layout sets the canvas size and records it in g_IntWidth and g_IntHeight.
 * Saving renders the canvas to a JPEG of exactly that size, stores it in the media library under
 * strFilenm and opens a notification page with that name. A missing photo, a bad font size or any
 * other failure during setup sends the user back to the main menu.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Xna.Framework.Media;
using System.Windows.Threading;


namespace PostCard2U
{
    public partial class PhotoMsgDraw2 : PhoneApplicationPage
    {
        /// <summary>
        /// Base name without extension, shared by the saved picture and the fn parameter of the
        /// next page.
        /// </summary>
        string strFilenm;
        /// <summary>
        /// Canvas size in pixels, set by whichever layout method runs and reused as the JPEG size;
        /// zero until then.
        /// </summary>
        int g_IntWidth;
        int g_IntHeight;
        /// <summary>
        /// Size the photo is stretched to in the chosen layout.
        /// </summary>
        int g_imgW;
        int g_imgH;
        /// <summary>
        /// Decoded photo, shared between CheckImageSize and the layout methods.
        /// </summary>
        BitmapImage g_bmi;
        /// <summary>
        /// Raw fz value; stays null when the parameter is absent.
        /// </summary>
        string strFontSize;
        int intFontsize;

        public PhotoMsgDraw2()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                SupportedOrientations = SupportedPageOrientation.Landscape;
                btnSave.Focus();
                if (this.NavigationContext.QueryString.ContainsKey("fz"))
                {
                    strFontSize = this.NavigationContext.QueryString["fz"];
                }
                // Next's upper bound is exclusive, so the suffix is 1 to 99; with 42 the name ends
                // in "_42". This makes two saves on the same day likely to get different names.
                Random rnd = new Random();
                int i = rnd.Next(1, 100);
                // Throws when fz is missing or not a number, and the catch below returns to the
                // main menu.
                intFontsize = int.Parse(strFontSize);
                strFilenm = "Pcard_" + string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today) + "_" + i;
                // Clearing and re-adding image1 removes the elements drawn on an earlier visit, so
                // layouts do not pile up when the page is shown again.
                canvas1.Children.Clear();
                canvas1.Children.Add(image1);
                CheckImageSize();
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
                if (ImageStore.imageStream != null)
                {
                    g_bmi = new BitmapImage();
                    g_bmi.CreateOptions = BitmapCreateOptions.DelayCreation;

                    g_bmi.SetSource(ImageStore.imageStream);
                    int ht = g_bmi.PixelHeight;
                    int wt = g_bmi.PixelWidth;
                    // Wider photos and square ones get the landscape layout, and taller ones the
                    // portrait layout; for example, 800×600 and 500×500 go landscape, and 600×800
                    // goes portrait.
                    if (wt > ht)
                    {
                        DrawPhotoNow();
                    }
                    else if (wt < ht)
                    {
                        DrawPortraitPhotoNow();
                    }
                    else
                    {
                       DrawPhotoNow();
                    }
                 }
                else
                {
                    // Without a picked photo there is nothing to draw, so the user returns to the
                    // menu.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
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
                Rectangle recControl = new Rectangle();

                Image imgPhoto = new Image();
                // Fill scales the photo to exactly 944×530 whatever its own aspect ratio.
                imgPhoto.Stretch = Stretch.Fill;
                imgPhoto.Width = 944;
                imgPhoto.Height = 530;
                g_imgW = 944;
                g_imgH = 530;
                imgPhoto.Source = g_bmi;

                // A 1024-wide canvas leaves 40 px on each side of the 944-wide photo (40 + 944 +
                // 40).
                canvas1.Width = 1024.0;
                canvas1.Height = 770.0;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                recControl.Width = 1024.0;
                recControl.Height = 770.0;

                SolidColorBrush brushFrame = new SolidColorBrush();
                brushFrame.Color = Colors.Gray;


                recControl.StrokeThickness = 4;
                recControl.Stroke = brushFrame;

                TextBlock txtMsg = new TextBlock();
                txtMsg.Text = ColorStore.m_EnterMsg;
                txtMsg.FontSize = intFontsize;
                txtMsg.FontFamily = new System.Windows.Media.FontFamily("Segoe WP");
                txtMsg.TextWrapping = System.Windows.TextWrapping.Wrap;
                txtMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);
                txtMsg.Width = 944;
                txtMsg.Height = 140;

                TextBlock txtDate = new TextBlock();
                txtDate.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDate.FontSize = 21;
                txtDate.FontFamily = new System.Windows.Media.FontFamily("Arial");
                txtDate.TextWrapping = System.Windows.TextWrapping.Wrap;
                txtDate.Foreground = new SolidColorBrush(Colors.Gray);
                txtDate.Width = 300;
                txtDate.Height = 30;

                Canvas.SetLeft(imgPhoto, 40);
                Canvas.SetTop(imgPhoto, 15);

                Canvas.SetLeft(txtDate, 40);
                // The date sits at 530 + 35 = 565, and the message at 530 + 75 = 605. The 140-high
                // message box then ends at 745, inside the 770 canvas.
                Canvas.SetTop(txtDate, imgPhoto.Height + 35);

                Canvas.SetLeft(txtMsg, 40);
                Canvas.SetTop(txtMsg, imgPhoto.Height + 75);

                Canvas.SetLeft(recControl, 0);
                Canvas.SetTop(recControl, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);
                // Children draw in the order they are added, so the frame rectangle added last is
                // painted over the edges of the others.
                canvas1.Children.Add(imgPhoto);
                canvas1.Children.Add(txtMsg);
                canvas1.Children.Add(txtDate);
                canvas1.Children.Add(recControl);
            }
            catch (Exception)
            {
                // On failure the canvas may be partly filled, and the page stays open.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, " ", MessageBoxButton.OK);
            }
        }

        private void DrawPortraitPhotoNow()
        {
            try
            {
                Rectangle recControl = new Rectangle();
                Image imgPhoto = new Image();
                imgPhoto.Stretch = Stretch.Fill;
                // The portrait photo is 640×1067, with 40 px margins on a 720-wide canvas (40 +
                // 640 + 40).
                imgPhoto.Width = 640;
                imgPhoto.Height = 1067;
                g_imgW = 640;
                g_imgH = 1067;
                imgPhoto.Source = g_bmi;

                TextBlock txtMsg = new TextBlock();
                txtMsg.Text = ColorStore.m_EnterMsg;
                txtMsg.FontSize = intFontsize;
                // Unlike the landscape layout, the portrait layout sets the message in Arial
                // rather than Segoe WP.
                txtMsg.FontFamily = new System.Windows.Media.FontFamily("Arial");
                txtMsg.TextWrapping = System.Windows.TextWrapping.Wrap;
                txtMsg.Foreground = new SolidColorBrush(ColorStore.m_Color);
                txtMsg.Width = 640;
                txtMsg.Height = 100;

                TextBlock txtDate = new TextBlock();
                txtDate.Text = string.Format("{0:ddd, MMM d, yyyy}", DateTime.Today);
                txtDate.FontSize = 21;
                txtDate.FontFamily = new System.Windows.Media.FontFamily("Arial");
                txtDate.TextWrapping = System.Windows.TextWrapping.Wrap;
                txtDate.Foreground = new SolidColorBrush(Colors.Gray);
                txtDate.Width = 300;
                txtDate.Height = 30;

                canvas1.Width = 720.0;
                canvas1.Height = 1280.0;

                g_IntWidth = (int)canvas1.Width;
                g_IntHeight = (int)canvas1.Height;

                recControl.Width = 720.0;
                recControl.Height = 1280.0;

                SolidColorBrush brushFrame = new SolidColorBrush();
                brushFrame.Color = Colors.Gray;


                recControl.StrokeThickness = 4;
                recControl.Stroke = brushFrame;

                Canvas.SetLeft(imgPhoto, 40);
                Canvas.SetTop(imgPhoto, 15);

                Canvas.SetLeft(txtDate, 40);
                // The date is placed at 1067 + 35 = 1102 and the message at 1142. The 100-high
                // message ends at 1242, inside the 1280 canvas.
                Canvas.SetTop(txtDate, imgPhoto.Height + 35);

                Canvas.SetLeft(txtMsg, 40);
                Canvas.SetTop(txtMsg, imgPhoto.Height + 75);

                Canvas.SetLeft(recControl, 0);
                Canvas.SetTop(recControl, 0);

                canvas1.Background = new SolidColorBrush(Colors.White);
                canvas1.Children.Add(imgPhoto);
                canvas1.Children.Add(txtMsg);
                canvas1.Children.Add(txtDate);
                canvas1.Children.Add(recControl);
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, " ", MessageBoxButton.OK);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only OK saves; Cancel leaves the page as it is.
                MessageBoxResult result = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToSavePhoto, "", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    getStreamFromCanvas(canvas1);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavingErr, " ", MessageBoxButton.OK);
            }
        }

        public void getStreamFromCanvas(UIElement cn)
        {
            try
            {
                // The bitmap takes the size recorded by the layout, so the JPEG matches the canvas
                // pixel for pixel. The identity transform renders the canvas from its top-left
                // corner.
                WriteableBitmap bmp = new WriteableBitmap(g_IntWidth, g_IntHeight);
                bmp.Render(cn, new TranslateTransform());
                // WriteableBitmap.Render only takes effect once Invalidate is called, so without
                // it SaveJpeg would encode an empty bitmap.
                bmp.Invalidate();
                MemoryStream stream = new MemoryStream();
                // Orientation 0 and quality 100 give the highest-quality JPEG at full size.
                bmp.SaveJpeg(stream, g_IntWidth, g_IntHeight, 0, 100);
                // Writing leaves the position at the end of the stream, so it must be rewound
                // before SavePicture reads it.
                stream.Seek(0, SeekOrigin.Begin);
                MediaLibrary library = new MediaLibrary();
                library.SavePicture(strFilenm + ".jpg", stream);
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSavePhotoOK, " ", MessageBoxButton.OK);
                // fn carries the base name without the .jpg extension.
                NavigationService.Navigate(new Uri("/PhotoNotificationMsgDraw.xaml?fn=" + strFilenm, UriKind.Relative));
            }
            catch (Exception)
            {
                // Any render or save failure shows an error and stays on this page instead of
                // navigating on.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgCreatingPhotoErr, " ", MessageBoxButton.OK);
            }
        }
        
    }
}
