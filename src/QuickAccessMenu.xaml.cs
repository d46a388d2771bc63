/*
 * Pins Start screen tiles that open photo pages, with the tile text chosen by the app's language
 * code. OnNavigatedTo gives both buttons their icon and copies the language code into
 * g_strLanCode, which the click handlers compare later. The handlers therefore expect navigation
 * to have happened first. Each handler looks for an existing tile for its target page, creates one
 * only when none matches, and otherwise shows the already-created message. Any exception shows a
 * retry message and returns to MainPage.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Security.Cryptography;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;
using System.Windows.Media.Imaging;

namespace PostCard2U
{
    public partial class QuickAccessMenu : PhoneApplicationPage
    {
        /// <summary>
        /// Language code copied from the App in OnNavigatedTo; it stays null until then, and null
        /// selects the English tiles.
        /// </summary>
        String g_strLanCode;

        public QuickAccessMenu()
        {   
            InitializeComponent();       
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try { 
                //update icons
                BitmapImage imageSource = new BitmapImage(new Uri("/Images/icon_Button.png", UriKind.Relative));
                // One brush instance is assigned to both buttons, so they share the same uniformly
                // stretched icon.
                ImageBrush img = new ImageBrush();
                img.Stretch = Stretch.Uniform;                
                img.ImageSource = imageSource;
                btnAutograph.Background = img;
                btnSignature.Background = img;

                // The as-cast yields null if the current application is not App, and the resulting
                // NullReferenceException lands in the catch below.
                App app = Application.Current as App;
                g_strLanCode = app.LanCode; 

            }
            catch (Exception)
            {
                // Any failure while setting up the page shows the retry message and leaves for
                // MainPage instead of showing a half-initialised menu.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }      
        }

        private void btnAutograph_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                //Check for existing tile.
                ShellTile TileToFind = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("PhotoMsgPicSelect.xaml"));

                // The match is a substring test on each tile's navigation URI, so any pinned tile
                // mentioning PhotoMsgPicSelect.xaml blocks a second one, whatever its query string
                // or language.
                if (TileToFind == null)
                {
                    // Only exact matches of "ja-JP" and "zh-CN" get localized text; every other
                    // code, such as "en-US" or "ja", falls through to English.
                    if (g_strLanCode == "ja-JP")
                    {
                        //Japanese
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = "写真の署名",
                            BackTitle = " クイックコネクト",
                            BackContent = "写真の自筆"
                        };
                        // The TN and PN query values travel with the tile to
                        // PhotoMsgPicSelect.xaml; PN is SignSketchOnPhoto.xaml in all three
                        // languages while TN varies.
                        ShellTile.Create(new Uri("/PhotoMsgPicSelect.xaml?TN=写真の上にサインするやスケッチする&PN=SignSketchOnPhoto.xaml", UriKind.Relative), NewTileData);
                    }
                    else if (g_strLanCode == "zh-CN")
                    {
                   
                        //Chinese
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = " 照片签名",
                            BackTitle = "快速连接",
                            BackContent = "签名，素描 照片"
                        };
                        ShellTile.Create(new Uri("/PhotoMsgPicSelect.xaml?TN=签名，素描 照片&PN=SignSketchOnPhoto.xaml", UriKind.Relative), NewTileData);
                    }
                    else
                    {
                        //English
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = "Autograph",
                            BackTitle = "Quick Access",
                            BackContent = "Photo Autograph"
                        };
                        ShellTile.Create(new Uri("/PhotoMsgPicSelect.xaml?TN=Autograph&PN=SignSketchOnPhoto.xaml", UriKind.Relative), NewTileData);
                    }
                }

                else
                    MessageBox.Show(PostCard2U.Resources.AppResources.LiveTileServiceCreated, "", MessageBoxButton.OK);

            }
            catch (Exception)
            {
                // Failures here, including ShellTile.Create rejecting a URI that is already
                // pinned, end with the retry message and a return to MainPage.
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        private void btnSignature_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check for existing tile.
                ShellTile TileToFind = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains("PhotoAutographLongSelectPic.xaml"));

                // Same substring lookup as the autograph button, keyed on
                // PhotoAutographLongSelectPic.xaml.
                if (TileToFind == null)
                {
                    if (g_strLanCode == "ja-JP")
                    {
                        //Japanese
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = "署名",
                            BackTitle = " クイックコネクト",
                            BackContent = "写真の上に署名"
                        };
                        // All three language branches pin the same URI without a query string;
                        // only the tile's front and back text differs.
                        ShellTile.Create(new Uri("/PhotoAutographLongSelectPic.xaml", UriKind.Relative), NewTileData);
                    }
                    else if (g_strLanCode == "zh-CN")
                    {
                   
                        //Chinese
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = "签名",
                            BackTitle = "快速连接",
                            BackContent = "输入文字讯息, 签名在照片"
                        };

                        ShellTile.Create(new Uri("/PhotoAutographLongSelectPic.xaml", UriKind.Relative), NewTileData);
                    }
                    else
                    {
                        //English
                        StandardTileData NewTileData = new StandardTileData
                        {
                            Title = "Signature",
                            BackTitle = "Quick Access",
                            BackContent = "Signature"
                        };
                        ShellTile.Create(new Uri("/PhotoAutographLongSelectPic.xaml", UriKind.Relative), NewTileData);
                    }
                }

                else
                    MessageBox.Show(PostCard2U.Resources.AppResources.LiveTileServiceCreated, "", MessageBoxButton.OK);

            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }
    }

}
