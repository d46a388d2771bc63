/*
 * Lets the user set up a text watermark for a photo: the text, its size, its colour, its position
 * and the canvas size. On load, the page shows the photo held in the static ImageStore.imageStream
 * and labels it landscape or portrait. It also sets the colour and orientation labels in Japanese,
 * Chinese or English, chosen by the App's LanCode. The colour buttons, position buttons and size
 * check boxes each write the UI fields and page fields that btnCreate_Click later checks in a
 * fixed order. When every check passes, DoSettings copies the choices into the static ColorStore,
 * and the page goes to the drawing page with the font size in the query string.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;

using Microsoft.Phone.Tasks;


namespace PostCard2U
{
    public partial class PivotOnelinePhotoMsg : PhoneApplicationPage
    {
        /// <summary>
        /// Its Completed event is wired in the constructor; photoChooserTask_Completed then
        /// replaces the displayed photo and the shared ImageStore stream.
        /// </summary>
        private PhotoChooserTask photoChooserTask;
        /// <summary>
        /// Text colour picked by the colour buttons. Loaded starts it as Gray, and DoSettings
        /// copies it to ColorStore.m_Color.
        /// </summary>
        Color g_UserColor;
        /// <summary>
        /// Last font size parsed from txtFontSize. Both txtFontSize_TextChanged and btnCreate_Click
        /// overwrite it, so it only holds a value while one of them runs.
        /// </summary>
        int FontSz;
        /// <summary>
        /// Language code read from the App in Loaded. Every localized label compares it with
        /// "ja-JP" and "zh-CN", and any other value, null included, falls through to English.
        /// </summary>
        String g_strLanCode;

        

        

        
        
        public PivotOnelinePhotoMsg()
        {
            InitializeComponent();
            photoChooserTask = new PhotoChooserTask();
            // The handler is attached once, here, so one page instance never gets a second
            // subscription from repeat Loaded events.
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);
        }

        /// <summary>
        /// Runs every time the page is loaded, so returning to the page resets the colour to Gray
        /// and reloads the image from ImageStore.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                base.SupportedOrientations = SupportedPageOrientation.Portrait;

                App m = Application.Current as App;
                // Assumes Application.Current is the App type; if not, m is null, the next line
                // throws, and the catch sends the user to MainPage.
                g_strLanCode = m.LanCode;

                // Each branch sets the same Gray colour; only the label text differs by language.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "グレー色";
                    txtColor.Text = "グレー色";

                    g_UserColor = Colors.Gray;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "灰色";
                    txtColor.Text = "灰色";

                    g_UserColor = Colors.Gray;
                }
                else
                {
                    txtBlkColor.Text = "Gray";
                    txtColor.Text = "Gray";

                    g_UserColor = Colors.Gray;
                }
                

                // The photo must already be in ImageStore.imageStream; without one the page cannot
                // work and sends the user back to MainPage.
                if (ImageStore.imageStream != null)
                {
                    BitmapImage bmp = new BitmapImage();
                    bmp.CreateOptions = BitmapCreateOptions.DelayCreation;
                    bmp.SetSource(ImageStore.imageStream);
                    int p_w = bmp.PixelWidth;
                    int p_h = bmp.PixelHeight;

                    // Orientation comes only from the pixel sizes: 1200x800 is landscape, 800x1200
                    // is portrait, and a square such as 800x800 takes the landscape label in the
                    // last branch.
                    if (p_w > p_h)
                    {
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoStyle.Text = "風景";
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoStyle.Text = "景观";
                        }
                        else
                        {
                            txtBlkPhotoStyle.Text = "Landscape";
                        }


                    }
                    else if (p_w < p_h)
                    {
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoStyle.Text = "ポートレート";
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoStyle.Text = "肖像";
                        }
                        else
                        {
                            txtBlkPhotoStyle.Text = "Portrait";
                        }

                    }
                    else
                    {
                        // The square case reuses the landscape wording in all three languages.
                        txtBlkPhotoStyle.Text = g_strLanCode == "ja-JP" ? "風景" : g_strLanCode == "zh-CN" ? "景观" : "Landscape";
                    }


                    ImgSelected.Source = bmp;
                }
                else
                {
                    // Covers the case where the page was opened without a chosen photo.
                    this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch (Exception ex)
            {
                // Any failure while decoding the stream or setting labels also ends on MainPage
                // rather than leaving a half-built page.
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }





        }

        /// <summary>
        /// True only when int.Parse accepts the text, so "26" and "-5" pass, while "", "2.5", "abc"
        /// and values past the int range such as "99999999999" fail.
        /// </summary>
        public bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts 0 to 360 inclusive: 0 and 360 give true, -1 and 361 give false. Text that is not
        /// an int makes int.Parse throw, so callers must check with IsNumeric first.
        /// </summary>
        public bool WithinLimit(string strNbr)
        {
            int nTemp = int.Parse(strNbr);
            if (nTemp < 0)
            {
                return false;
            }
            else if (nTemp > 360)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Validates in order and shows the message for the first failing check: photo shown, font
        /// size present, numeric, larger than 18, position chosen, colour chosen, canvas size
        /// chosen. Only when all pass does it store settings and navigate.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // ImgSelected.Source is set only by Loaded or by the photo chooser, so a null here
                // means no photo was decoded.
                if (ImgSelected.Source != null)
                {
                    if (txtFontSize.Text != string.Empty)
                    {
                        if (IsNumeric(txtFontSize.Text) == true)
                        {



                            FontSz = int.Parse(txtFontSize.Text);
                            // The minimum is strict: 18 is rejected and 19 passes. A value such as
                            // "26" passes, while "18" shows the size suggestion message.
                            if (FontSz >18)
                            {
                                if (txtPosition.Text != string.Empty)
                                {
                                    if (txtColor.Text != string.Empty)
                                    {

                                        // txtBlkSizeForCanvas is filled by the Medium or Large
                                        // check box handlers, so this checks that a canvas size
                                        // was picked.
                                        if (txtBlkSizeForCanvas.Text != string.Empty)
                                        {
                                            DoSettings();

                                            // The font size travels in the query string as the raw
                                            // text, for example "?fz=26". The other choices travel
                                            // through the static ColorStore that DoSettings just
                                            // wrote.
                                            this.NavigationService.Navigate(new Uri("/PhotoWaterMarkMsgDraw2.xaml?fz=" + txtFontSize.Text, UriKind.Relative));
                                        }
                                        else
                                        {
                                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectPhotoSize);
                                        }

                                    }
                                    else
                                    {
                                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordColor);
                                    }

                                }
                                else
                                {
                                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionPosition);
                                }
                            }
                            else
                            {
                                MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion);
                            }
                            
                        }
                        else
                        {
                            MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize);
                        }
                    }
                    else
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize);
                    }


                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectPhotoFirst);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Copies the page's choices into static ColorStore fields, so they outlive this page and
        /// can be read after navigation. Call it just before navigating, while the controls still
        /// hold the values that were validated.
        /// </summary>
        private void DoSettings()
        {
            try
            {
                // Stores the Color value picked by the colour buttons, not the text in txtColor,
                // which is only a display label.
                ColorStore.m_Color = g_UserColor;
                ColorStore.m_EnterMsg = txtMsg.Text;

                // Stores the English label written last by the position buttons, for example "Top
                // Left", not the button content kept in txtPosition.
                ColorStore.strPosition = txtBlkPosition.Text.Trim();


                // Anything but a checked Medium box counts as Large, giving "M" or "L".
                if (chkMedium.IsChecked.Value)
                {
                    ColorStore.strCanvasSize = "M";
                }
                else
                {
                    ColorStore.strCanvasSize = "L";
                }



            }
            catch(Exception ex)
            {

                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void ConvertToImg()
        {
            try
            {
                MemoryStream m = new MemoryStream();
            }
            catch(Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }





        /// <summary>
        /// Updates a live counter of characters left out of 80 on every edit.
        /// </summary>
        private void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The count can go negative: 85 characters gives 80 - 85 = -5, shown as "TTL: 80
                // Now: -5".
                int nTemp = 80 - txtMsg.Text.Length;
                txtBlkCounter.Text = "TTL: 80  Now: " + nTemp;

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgEnterMsgErr);
            }
        }



        /// <summary>
        /// Checks the font size as it is typed. Non-numbers and sizes over 100 reset to "26", zero
        /// or negatives clear the box, and 51 to 100 asks for confirmation. Each assignment to
        /// txtFontSize.Text that changes the text raises this handler again with the new value.
        /// </summary>
        private void txtFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                if (txtFontSize.Text == string.Empty)
                {
                    txtFontSize.Text = "";

                }
                else if (!IsNumeric(txtFontSize.Text))
                {
                    // Shows the rejected text, for example "abc", then puts back the default size
                    // of 26.
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgYouEnterthis + " " + txtFontSize.Text);
                    txtFontSize.Text = "26";
                }
                else
                {
                    FontSz = int.Parse(txtFontSize.Text);
                    // IsNumeric accepts negatives, so "-5" and "0" reach this branch and the box
                    // is cleared.
                    if (FontSz <= 0)
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgNumberForLineThickness, "", MessageBoxButton.OKCancel);
                        txtFontSize.Text = "";
                    }
                    else if (FontSz > 50)
                    {
                        // Sizes over 100, such as "120", go back to 26 without a prompt. Sizes 51
                        // to 100, such as "75", ask the user first.
                        if (FontSz > 100)
                        {
                            txtFontSize.Text = "26";
                        }
                        else
                        {
                            // OK keeps the typed size, since writing back the same text leaves it
                            // as it is; Cancel resets it to 26.
                            MessageBoxResult r = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeBig, "", MessageBoxButton.OKCancel);
                            if (r == MessageBoxResult.OK)
                            {
                                 txtFontSize.Text = FontSz.ToString();
                            }
                            else
                            {
                                txtFontSize.Text = "26";
                            }
                        }
                        
                    }

                }

                
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

       



        /// <summary>
        /// Opens the settings popup. OnBackKeyPress and the close handlers rely on
        /// ContextMenuPopup.IsOpen to know whether it is showing.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Closes the settings popup without touching any choice made inside it.
        /// </summary>
        private void LK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        



        /// <summary>
        /// Each colour button sets the label, txtColor and g_UserColor together. txtColor only has
        /// to be non-empty for btnCreate_Click, while g_UserColor is the value stored.
        /// </summary>
        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "青の色";
                    txtColor.Text = "青の色";
                    g_UserColor = Colors.Blue;
                }
                else if(g_strLanCode=="zh-CN")
                {
                    txtBlkColor.Text = "蓝色";
                    txtColor.Text = "蓝色";
                    g_UserColor = Colors.Blue;
                }
                else 
                {
                    txtBlkColor.Text = "Blue";
                    txtColor.Text ="Blue";
                    g_UserColor = Colors.Blue;
                }
                


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "緑の色";
                    txtColor.Text = "緑の色";
                    g_UserColor = Colors.Green;
                }
                else if(g_strLanCode=="zh-CN")
                {

                    txtBlkColor.Text = "绿色";
                    txtColor.Text = "绿色";
                    g_UserColor = Colors.Green;
                }
                else 
                {

                    txtBlkColor.Text = "Green";
                    txtColor.Text = "Green";
                    g_UserColor = Colors.Green;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {

                    txtBlkColor.Text = "オレンジ色";
                    txtColor.Text = "オレンジ色";
                    g_UserColor = Colors.Orange;
                }
                else if(g_strLanCode=="zh-CN")
                {

                    txtBlkColor.Text = "橙色";
                    txtColor.Text = "橙色";
                    g_UserColor = Colors.Orange;
                }
                else 
                {

                    txtBlkColor.Text = "Orange";
                    txtColor.Text = "Orange";
                    g_UserColor = Colors.Orange;
                }
                


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnGray_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "グレー色";
                    txtColor.Text = "グレー色";

                    g_UserColor = Colors.Gray;
                }
                else if(g_strLanCode=="zh-CN")
                {
                    txtBlkColor.Text = "灰色";
                    txtColor.Text = "灰色";

                    g_UserColor = Colors.Gray;
                }
                else 
                {
                    txtBlkColor.Text = "Gray";
                    txtColor.Text = "Gray";

                    g_UserColor = Colors.Gray;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnBlack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラックカラー";
                    txtColor.Text = "ブラックカラー";
                    g_UserColor = Colors.Black;
                }
                else if(g_strLanCode=="zh-CN")
                {

                    txtBlkColor.Text = "黑色";
                    txtColor.Text = "黑色";
                    g_UserColor = Colors.Black;
                }
                else 
                {

                    txtBlkColor.Text = "Black";
                    txtColor.Text = "Black";
                    g_UserColor = Colors.Black;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnBrown_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ブラウン色";
                    txtColor.Text = "ブラウン色";
                    g_UserColor = Colors.Brown;
                }
                else if(g_strLanCode=="zh-CN")
                {
                    txtBlkColor.Text = "棕色";
                    txtColor.Text = "棕色";
                    g_UserColor = Colors.Brown;
                }
                else 
                {
                    txtBlkColor.Text = "Brown";
                    txtColor.Text = "Brown";
                    g_UserColor = Colors.Brown;
                }

               
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnMagenta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = " ピンクカラー";
                    txtColor.Text = " ピンクカラー";
                    g_UserColor = Colors.Magenta;
                }
                else if(g_strLanCode=="zh-CN")
                {
                    txtBlkColor.Text = "粉红色";
                    txtColor.Text = "粉红色";
                    g_UserColor = Colors.Magenta;
                }
                else 
                {
                    txtBlkColor.Text = "Magenta";
                    txtColor.Text = "Magenta";
                    g_UserColor = Colors.Magenta;
                }
               

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnRed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "レッドカラー";
                    txtColor.Text = "レッドカラー";
                    g_UserColor = Colors.Red;
                }
                else if(g_strLanCode=="zh-CN")
                {

                    txtBlkColor.Text = "红色";
                    txtColor.Text = "红色";
                    g_UserColor = Colors.Red;
                }
                else 
                {

                    txtBlkColor.Text = "Red";
                    txtColor.Text = "Red";
                    g_UserColor = Colors.Red;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnWhite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "ホワイト";
                    txtColor.Text = "ホワイト";
                    g_UserColor = Colors.White;
                }
                else if(g_strLanCode=="zh-CN")
                {
                    txtBlkColor.Text = "白色";
                    txtColor.Text = "白色";
                    g_UserColor = Colors.White;
                }
                else 
                {
                    txtBlkColor.Text = "White";
                    txtColor.Text = "White";
                    g_UserColor = Colors.White;
                }
                

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

       

        /// <summary>
        /// Acts as one half of a pair with chkLarge_Checked: checking one unchecks the other and
        /// writes its size label. Unchecking a box writes nothing, so the last size label remains.
        /// </summary>
        private void chkMedium_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkLarge.IsChecked = false;
                // This label text is what btnCreate_Click checks for non-empty as proof that a
                // size was chosen.
                txtBlkSizeForCanvas.Text = "800 x 480";

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Mirror of chkMedium_Checked for the larger canvas. DoSettings sends "L" whenever Medium
        /// is not checked.
        /// </summary>
        private void chkLarge_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chkMedium.IsChecked = false;
                txtBlkSizeForCanvas.Text = "1024 x 770";
                


            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Same as button1_Click: both open the same settings popup.
        /// </summary>
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        /// <summary>
        /// Same as LK_Click: both close the same settings popup.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }



        /// <summary>
        /// Each position button puts its own Content in txtPosition, which btnCreate_Click checks
        /// for non-empty. It then writes a fixed English label into txtBlkPosition, and DoSettings
        /// stores that label.
        /// </summary>
        private void btnTL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                // This assignment replaces the button content written just above, so
                // txtBlkPosition ends as "Top Left" in every language.
                txtBlkPosition.Text = "Top Left";
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnTC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Top Center";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnTR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Top Right";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnCenter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Center";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnBL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Bottom Left";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnBC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Bottom Center";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        private void btnBR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPosition.Text = "";
                txtBlkPosition.Text = "";
                Button btn = ((Button)sender);
                txtPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = btn.Content.ToString();
                txtBlkPosition.Text = "Bottom Right";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

       

       

        

        private void btnArial_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnSegoeWP_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnSegoeWPBold_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnVerdana_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnCalibri_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnComicSansMS_Click(object sender, RoutedEventArgs e)
        {

        }

        private void lsAngles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void lsFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }



        /// <summary>
        /// Only a TaskResult.OK result changes anything; a cancelled chooser keeps the current
        /// photo and stream.
        /// </summary>
        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            try
            {
                if (e.TaskResult == TaskResult.OK)
                {
                    Stream iStream = e.ChosenPhoto;

                    BitmapImage bmp = new BitmapImage();
                    // Decoding happens before the shared stream is swapped, so a photo that fails
                    // to decode throws into the catch and leaves ImageStore as it was.
                    bmp.SetSource(iStream);
                    int p_w = bmp.PixelWidth;
                    int p_h = bmp.PixelHeight;

                    

                    ImgSelected.Source = bmp;

                    // Disposes the previously shared stream before storing the new one, so
                    // ImageStore holds a single live stream. The image already decoded from the
                    // old stream is unaffected.
                    if (ImageStore.imageStream != null) ImageStore.imageStream.Dispose();
                    ImageStore.imageStream = e.ChosenPhoto;




                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        
        /// <summary>
        /// The back key first closes the settings popup if it is open and cancels the back
        /// navigation. Only when the popup is already closed does back leave the page.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnBackKeyPress(e);

                bool visible = ContextMenuPopup.IsOpen;

                // IsOpen is read once up front, so this press either closes the popup or navigates
                // back, never both.
                if (visible)
                {
                    ContextMenuPopup.IsOpen = false;
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }

        
    }
}
