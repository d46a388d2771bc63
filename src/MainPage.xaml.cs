/*
 * Menu page that routes the user to the app's postcard and photo features. Each time the page is
 * shown it copies the language code from App and empties the back stack. Four handlers open the
 * shared PhotoMsgPicSelect page, passing the text of a matching TextBlock as TN and the page to
 * open next as PN. Other handlers open a page directly or pin a Start tile for the sketch page.
 * Failures are reported in a message box.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    using System.Linq;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows.Threading;
    using Microsoft.Phone.Net.NetworkInformation;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.Tasks;

    // menu section
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Empty until OnNavigatedTo copies the code from App; refreshed on every navigation to
        /// this page.
        /// </summary>
        string g_strLanCode = "";
     
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }
        // Code to execute when the application is navigated to (such as by using the navigation controls)
        // This code will execute each time the application is navigated to
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                // The cast uses as, so if Current is not an App the next line throws
                // NullReferenceException and the catch below shows its message.
                App app = Application.Current as App;
                g_strLanCode = app.LanCode;
                
                // Removes entries one at a time until none remain, so Back from this menu cannot
                // return to any earlier page; this runs on every arrival at the menu.
                while (this.NavigationService.BackStack.Any())
                {
                    NavigationService.RemoveBackEntry();
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        // menu: multi line msg
        private void btnMultiMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The picker page gets TN, the label text of the menu entry, and PN, the page it
                // is told to open after a photo is picked; the next three handlers repeat this
                // with different targets.
                String strNextPage = "PhotoMsgSelect.xaml";
                string strTitle = txtBlkMultiLine.Text;
                NavigationService.Navigate(new Uri("/PhotoMsgPicSelect.xaml?TN=" + strTitle + "&PN=" + strNextPage, UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again:" + objEx.Message);
            }
        }

        // menu: watermark
        private void btnWaterMark_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same picker as the multi-line entry, but PN points at the one-line pivot page.
                string strNextPage = "PivotOnelinePhotoMsg.xaml";
                string strTitle = txtBlkWaterMark.Text;
                NavigationService.Navigate(new Uri("/PhotoMsgPicSelect.xaml?TN=" + strTitle + "&PN=" + strNextPage, UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }
        }

        // menu: signature on photo
        private void btnOneMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // PN here sends the picker on to the select-and-sign pivot page.
                String strNextPage = "PivotPhotoSelectAndSign.xaml";
                string strTitle = txtBlkRotateLine.Text;
                NavigationService.Navigate(new Uri("/PhotoMsgPicSelect.xaml?TN=" + strTitle + "&PN=" + strNextPage, UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }
        }

        //menu: sketch on photo - sig
        private void btnSignOnPhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // PN names the sketch page, the same page the pinned tile opens.
                String strNextPage = "SignSketchOnPhoto.xaml";
                string strTitle = txtBlkSignOnPhoto.Text;
                NavigationService.Navigate(new Uri("/PhotoMsgPicSelect.xaml?TN=" + strTitle + "&PN=" + strNextPage, UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }

        }

        // menu: long autograph
        private void btnLongSig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Goes straight to the long-autograph page with no query string, unlike the four
                // picker-based entries.
                NavigationService.Navigate(new Uri("/PhotoAutographLongSelectPic.xaml", UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }
        }

        // menu: about us
        private void btnAbtUs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                NavigationService.Navigate(new Uri("/ContactUs.xaml", UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }
        }

        // pins a live tile for the sketch on photo page
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Matches any pinned tile whose navigation URI contains the sketch page name;
                // FirstOrDefault returns null when none match, and only then is a tile created.
                var tileToFind = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("SignSketchOnPhoto.xaml"));

                if (tileToFind == null)
                {
                    // The front title, back title and back content all use the same text.
                    StandardTileData NewTileData = new StandardTileData
                    {
                        Title = "お問い合わせ",
                        BackTitle = "お問い合わせ",
                        BackContent = "お問い合わせ"
                    };

                    // The tile's URI contains the text that the lookup above searches for, so a
                    // later tap finds this tile and shows the message instead of pinning a second
                    // one.
                    ShellTile.Create(new Uri("/SignSketchOnPhoto.xaml", UriKind.Relative), NewTileData);
                }
                else
                {

                    MessageBox.Show("A live title created for this service already.");
                }
            }
            catch (Exception objEx)
            {
                MessageBox.Show("Try again. Error encountered: " + objEx.Message);
                // After any failure while looking up or creating the tile, the menu navigates to
                // itself, which runs OnNavigatedTo again and clears the back stack.
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        private void btnQuickAccess_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the quick-access menu with no parameters.
                NavigationService.Navigate(new Uri("/QuickAccessMenu.xaml", UriKind.Relative));
            }
            catch (Exception objEx)
            {
                MessageBox.Show(" Navigation error. Try again :" + objEx.Message);
            }
        }
    }

}
