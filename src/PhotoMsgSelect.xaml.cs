/*
 * Collects a multi-line message, a font size and a text colour for the picked photo, then hands
 * them to the drawing page. Loaded shows the photo held in ImageStore, or returns to the main page
 * when there is none or it cannot be loaded. It also resets the colour to gray, with the label in
 * the phone's language. The colour buttons change the colour. Create checks the inputs, puts the
 * colour and text into ColorStore and passes the size in the fz query value.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    // multi-line message: enter the message, word size and color
    public partial class PhotoMsgSelect : PhoneApplicationPage
    {
        /// <summary>
        /// Colour chosen so far. Loaded sets it to gray, btnColor_Click replaces it, and Create
        /// copies it to ColorStore.
        /// </summary>
        Color g_UserColor;
        /// <summary>
        /// Parsed in Create only for the range check. The drawing page gets the size as the typed
        /// text in the fz value, not from this field.
        /// </summary>
        int FontSz;
        String g_strLanCode;

        public PhotoMsgSelect()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                App m = Application.Current as App;
                // LanCode is the UI culture name read when the app starts, so only exactly ja-JP
                // and zh-CN get their own label. Any other culture, zh-TW included, gets the
                // English one.
                g_strLanCode = m.LanCode;

                if (g_strLanCode == "ja-JP")
                {
                    txtColor.Text = "グレー色";
                }
                else if (g_strLanCode == "zh-CN")
                {
                    txtColor.Text = "灰色";
                }
                else
                {
                    txtColor.Text = "Gray";
                }
                g_UserColor = Colors.Gray;

                // Without a photo stored by a picker page there is nothing to write on, so the
                // page goes back to the main page.
                Stream stream = ImageStore.imageStream;
                if (stream != null)
                {
                    BitmapImage bmp = new BitmapImage();
                    // SetSource can throw on a stream that is not a picture. The catch below then
                    // also navigates to the main page.
                    bmp.SetSource(stream);
                    ImgSelected.Source = bmp;
                }
                else
                {
                    this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Returns true when int.Parse accepts the text. Surrounding spaces and a leading sign
        /// pass. Empty text, decimals such as 20.5 and numbers beyond the int range return false.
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

        private void btnColor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                // The colour follows the button's caption. Any caption not listed, such as a
                // translated one, falls back to gray, while the label still shows that caption.
                switch (btn.Content.ToString())
                {
                    case "Blue": g_UserColor = Colors.Blue; break;
                    case "Green": g_UserColor = Colors.Green; break;
                    case "Orange": g_UserColor = Colors.Orange; break;
                    case "Black": g_UserColor = Colors.Black; break;
                    case "Brown": g_UserColor = Colors.Brown; break;
                    case "Magenta": g_UserColor = Colors.Magenta; break;
                    case "Red": g_UserColor = Colors.Red; break;
                    default: g_UserColor = Colors.Gray; break;
                }
                txtColor.Text = btn.Content.ToString();
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgSelectionColorErr);
            }
        }

        private void btnCreate2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checks run in this order: a number, then a size above 18, then at most 100
                // characters. So 18 is refused and 19 passes, and a 100-character message passes
                // while 101 fails.
                if (IsNumeric(txtFontSize.Text) == false)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSize);
                    return;
                }
                FontSz = int.Parse(txtFontSize.Text);
                if (FontSz <= 18)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgWordSizeSuggestion);
                    return;
                }
                if (txtMsg.Text.Length > 100)
                {
                    MessageBox.Show(PostCard2U.Resources.AppResources.MsgCharExceedLimit);
                    return;
                }

                // Colour and text travel through ColorStore's static fields, while the size goes
                // in the URI exactly as typed rather than as FontSz.
                ColorStore.m_Color = g_UserColor;
                ColorStore.m_EnterMsg = txtMsg.Text;
                this.NavigationService.Navigate(new Uri("/PhotoMsgDraw.xaml?fz=" + txtFontSize.Text, UriKind.Relative));
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain);
            }
        }
    }
}
