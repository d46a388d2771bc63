/*
 * Lets the user review the photo held in ImageStore and set up the text to be drawn on it:
 * message, font size, angle and color. On load it reads the language code from App and shows the
 * photo with a localized orientation label. It returns to MainPage when no photo stream is stored
 * or loading fails. Color buttons record a Color in g_UserColor and show a localized name in
 * txtBlkColor and txtColor, angle buttons fill txtAngle, and the settings popup is opened and
 * closed by button handlers and the back key. btnCreate_Click validates the inputs in a fixed
 * order, copies color, message and angle into ColorStore through DoSettings, and navigates to
 * PivotPhotoMsgDraw2 with the font size in the query string; most handlers catch every exception
 * and show a resource message instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using Microsoft.Phone.Tasks;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Windows.Threading;
namespace PostCard2U
{
    public partial class PivotPhotoSelectAndSign : PhoneApplicationPage
    {
        private PhotoChooserTask photoChooserTask;

        /// <summary>
        /// Color chosen by the color buttons or by lsColor_SelectionChanged; DoSettings copies it
        /// into ColorStore.m_Color just before navigation, so the last choice made wins.
        /// </summary>
        private Color g_UserColor;

        /// <summary>
        /// Last font size parsed from txtFontSize, written by both btnCreate_Click and
        /// txtFontSize_TextChanged; the navigation query uses txtFontSize.Text, not this field.
        /// </summary>
        private int FontSz;

        /// <summary>
        /// Read from App.LanCode on load; the orientation label and color buttons compare it with
        /// ja-JP and zh-CN, and any other value, including null before Loaded runs, selects the
        /// English text.
        /// </summary>
        private string g_strLanCode;

        public PivotPhotoSelectAndSign()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page stays in portrait whatever the shape of the selected photo.
                SupportedOrientations = SupportedPageOrientation.Portrait;

                //============================================================
                // Get Current Language Code
                var app = Application.Current as App;
                // ja-JP, zh-CN, en-US
                g_strLanCode = app.LanCode;

                //============================================================
                // Check if already selected a photo.  If so, display it
                //============================================================
                if (ImageStore.imageStream != null)
                {
                    // display selected image
                    BitmapImage objBitmapImage = new BitmapImage();
                    objBitmapImage.CreateOptions = BitmapCreateOptions.DelayCreation;
                    // The stream is stored in ImageStore before this page is reached; when it is
                    // absent the else branch below sends the user back instead of showing an empty
                    // page.
                    objBitmapImage.SetSource(ImageStore.imageStream);

                    // Orientation comes from pixel size, for example 800x600 gives width > height
                    // and the landscape label, 600x800 the portrait label.
                    int n_width, n_height;
                    n_width = objBitmapImage.PixelWidth;
                    n_height = objBitmapImage.PixelHeight;

                    // A square image such as 600x600 fails both comparisons and reaches the final
                    // else, which also labels it landscape.
                    if (n_width > n_height)
                    {
                        // landscape
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoSize.Text = "風景";
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoSize.Text = "景观";
                        }
                        else
                        {
                            txtBlkPhotoSize.Text = "Landscape";
                        }
                    }
                    else if (n_width < n_height)
                    {
                        // portrait
                        if (g_strLanCode == "ja-JP")
                        {
                            txtBlkPhotoSize.Text = "ポートレート";
                        }
                        else if (g_strLanCode == "zh-CN")
                        {
                            txtBlkPhotoSize.Text = "肖像";
                        }
                        else
                        {
                            txtBlkPhotoSize.Text = "Portrait";
                        }
                    }
                    else
                    {
                        // landscape
                        txtBlkPhotoSize.Text = g_strLanCode == "ja-JP" ? "風景" : g_strLanCode == "zh-CN" ? "景观" : "Landscape";
                    }

                    // Setting the source here is what lets btnCreate_Click treat a non-null
                    // ImgSelected.Source as proof that a photo is present.
                    ImgSelected.Source = objBitmapImage;
                }
                else
                {
                    // With no stored photo there is nothing to sign, so the page goes back to
                    // MainPage; return skips any remaining work in the handler.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or decoding the photo also returns to MainPage, with
                // no message shown.
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Returns true only when int.Parse succeeds, so null, empty text, letters or values beyond
        /// the int range such as 3000000000 give false, while a sign such as -5 is accepted as
        /// numeric.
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
        /// Accepts 0 through 360 inclusive, for example 360 gives true and 361 false; int.Parse
        /// throws on non-numeric text, so callers check IsNumeric first.
        /// </summary>
        public bool WithinLimit(string strNbr)
        {
            int n = int.Parse(strNbr);
            if (n >= 0 && n <= 360)
            {
                return true;
            }
            return false;
        }

        //-------------------------------------------------------------//
        //------------------ Action Area   ----------------------------//
        //-------------------------------------------------------------//
        // Go to Message Input Page
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checks run in a fixed order: photo, font size, angle, color; each failure shows
                // its own message and returns, so only the first problem found is reported.
                if (ImgSelected.Source == null)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectPhotoFirst, "", MessageBoxButton.OK);
                    return;
                }
                if (IsNumeric(txtFontSize.Text))
                {
                    FontSz = int.Parse(txtFontSize.Text);
                    // Sizes of 18 or less are rejected here even though the text-changed handler
                    // accepts anything from 1 up, for example 18 stops with a suggestion and 19
                    // passes.
                    if (FontSz <= 18)
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion, "", MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize, "", MessageBoxButton.OK);
                    return;
                }

                // The angle must parse and lie in 0 to 360; both a non-numeric value and an
                // out-of-range one such as 400 show the same angle message.
                if (IsNumeric(txtAngle.Text))
                {
                    if (!WithinLimit(txtAngle.Text))
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordAngle, "", MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordAngle, "", MessageBoxButton.OK);
                    return;
                }

                // An empty color box means no color button was pressed, so the user is asked to
                // choose one before continuing.
                if (txtColor.Text == string.Empty)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordColor, "", MessageBoxButton.OK);
                    return;
                }

                if (txtFontSize.Text == string.Empty)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize, "", MessageBoxButton.OK);
                    return;
                }

                // Settings must be stored in ColorStore before navigating, because the next page
                // is reached with only the font size in its query string.
                DoSettings();
                // The font size travels as the fz query parameter, for example
                // "/PivotPhotoMsgDraw2.xaml?fz=24", taken directly from the text box.
                NavigationService.Navigate(new Uri("/PivotPhotoMsgDraw2.xaml?fz=" + txtFontSize.Text, UriKind.RelativeOrAbsolute));
            }
            catch (Exception ex)
            {
                // Any exception during validation or navigation leaves the user on this page with
                // a generic retry message.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                
            }
        }

        /// <summary>
        /// Copies the chosen color, message text and angle string into the static ColorStore
        /// fields, where they outlive this page after navigation.
        /// </summary>
        private void DoSettings()
        {
            try
            {            
                ColorStore.m_Color = g_UserColor;
                ColorStore.m_EnterMsg = txtMsg.Text;
                ColorStore.m_Angle = txtAngle.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void ConvertToImg()
        {
            try
            {
                MemoryStream myMemoryStream = new MemoryStream();
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void txtMsg_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                // Shows how many of 80 characters remain, for example a 30-character message
                // displays "Now: 50"; longer text gives a negative count.
                int n = 80 - txtMsg.Text.Length;
                txtBlkCounter.Text = "TTL: 80  Now: " + n.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgEnterMsgErr, "", MessageBoxButton.OK);
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            // Previews the chosen size by applying it to the message box itself; empty text shows
            // the size message instead.
            if (txtFontSize.Text != string.Empty)
                {
                    // Text that int.Parse cannot read throws here and is reported by the catch
                    // below as a retry message.
                    txtMsg.FontSize = int.Parse(txtFontSize.Text);
                }
                else
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize, "", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void txtFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Setting txtFontSize.Text inside this handler raises TextChanged again; clearing
                // it to empty ends that second call here without a message.
                if (txtFontSize.Text == string.Empty)
                {
                    return;
                }

                // Non-numeric input is reported and cleared, which re-enters this handler and
                // stops at the empty check above.
                if (IsNumeric(txtFontSize.Text) == false)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgYouEnterthis, "", MessageBoxButton.OK);
                    txtFontSize.Text = "";
                }
                else
                {
                    FontSz = int.Parse(txtFontSize.Text);
                    // Zero or negative sizes are cleared after a message, for example "-3" or "0".
                    if (FontSz <= 0)
                    {
                        MessageBox.Show(PostCard2U.Resources.AppResources.MsgGreaterThanZero, "", MessageBoxButton.OK);
                        txtFontSize.Text = "";
                    }
                    else if (FontSz > 100)
                    {
                        // Values above 100 are replaced by 33 without a message; the re-raised
                        // event then parses 33 and finds it within range, for example 120 becomes
                        // 33.
                        txtFontSize.Text = "33";
                    }
                    else if (FontSz > 50)
                    {
                        // Sizes from 51 to 100 ask for confirmation: OK keeps the typed value,
                        // Cancel clears the box.
                        MessageBoxResult boxResult = MessageBox.Show(PostCard2U.Resources.AppResources.MsgWantToTry, "", MessageBoxButton.OKCancel);
                        if (boxResult == MessageBoxResult.OK)
                        {
                            txtFontSize.Text = FontSz.ToString();
                        }
                        else
                        {
                            txtFontSize.Text = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        //------------------- Setting Items ----------------------------//
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the settings popup; btnSettings_Click does the same, and LK_Click,
                // btnClose_Click or the back key close it.
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
       
        private void LK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each color button follows this pattern: the same Color is stored in every
                // language branch, and only the displayed name changes with g_strLanCode.
                if (g_strLanCode == "ja-JP")
                {
                    txtBlkColor.Text = "青の色";
                    txtColor.Text = "青の色";
                    g_UserColor = Colors.Blue;
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtBlkColor.Text = "蓝色";
                    txtColor.Text = "蓝色";
                    g_UserColor = Colors.Blue;
                }
                else
                {
                    txtBlkColor.Text = "Blue";
                    txtColor.Text = "Blue";
                    g_UserColor = Colors.Blue;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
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
                else if (g_strLanCode == "zh-CN")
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
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr, "", MessageBoxButton.OK);
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuPopup.IsOpen = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        // For Angle Buttons
        private void btnzero_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Angle presets write text into txtAngle; every preset, from 0 to 355, lies inside
                // the 0 to 360 range that btnCreate_Click accepts.
                txtAngle.Text = "0";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btn3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtAngle.Text = "3";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btn5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtAngle.Text = "5";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btn345_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 345, 350 and 355 sit just below 360, while 0, 3 and 5 sit just above 0.
                txtAngle.Text = "345";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
        private void btn350_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtAngle.Text = "350";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btn355_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtAngle.Text = "355";
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
        
        //==========================================//
        //  Back key press                          //
        //==========================================//
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The base call runs first, then this override decides whether the back key leaves
                // the page.
                base.OnBackKeyPress(e);
                // Only do the next below stuff when popup is opened
                if (ContextMenuPopup.IsOpen)
                {
                    // With the popup open, the back key only closes it and cancels navigation, so
                    // the user stays on this page.
                    ContextMenuPopup.IsOpen = false;
                    e.Cancel = true;
                }
                else
                {
                    // Continue as it is
                    e.Cancel = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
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

        /// <summary>
        /// Maps the text in txtColor back to a Color; the switch matches English color names only.
        /// </summary>
        private void lsColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Any text matching no case, including a ja-JP or zh-CN name written by the color
                // buttons, reaches default and sets Gray.
                switch (txtColor.Text)
                {
                    case "Gray":
                        {
                            g_UserColor = Colors.Gray;
                            break;
                        }
                    case "Blue":
                        {
                            g_UserColor = Colors.Blue;
                            break;
                        }
                    case "Green":
                        {
                            g_UserColor = Colors.Green;
                            break;
                        }
                    case "Brown":
                        {
                            g_UserColor = Colors.Brown;
                            break;
                        }
                    case "Black":
                        {
                            g_UserColor = Colors.Black;
                            break;
                        }
                    case "Yellow":
                        {
                            g_UserColor = Colors.Yellow;
                            break;
                        }
                    case "Purple":
                        {
                            g_UserColor = Colors.Purple;
                            break;
                        }
                    case "Orange":
                        {
                            g_UserColor = Colors.Orange;
                            break;
                        }
                    case "Magenta":
                        {
                            g_UserColor = Colors.Magenta;
                            break;
                        }
                    case "Red":
                        {
                            g_UserColor = Colors.Red;
                            break;
                        }
                    case "DarkGray":
                        {
                            g_UserColor = Colors.DarkGray;
                            break;
                        }
                    case "LightGray":
                        {
                            g_UserColor = Colors.LightGray;
                            break;
                        }
                    default:
                        {
                            // Gray is also used when the box holds an unknown name or is empty.
                            g_UserColor = Colors.Gray;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
