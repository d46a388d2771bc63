/*
 * Confirmation page shown after a postcard is saved. It reads the saved file name from the "fn"
 * query key and displays it, and it sends the back key to the main page instead of going back
 * through the navigation history.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PostCard2U
{
    public partial class PhotoNotificationMsgDraw : PhoneApplicationPage
    {
        private string strFilenm;
        public PhotoNotificationMsgDraw()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                this.SupportedOrientations = SupportedPageOrientation.Portrait;

                // Without an "fn" key, strFilenm keeps its earlier value, which is null on a first
                // visit, and the text block shows that.
                if (NavigationContext.QueryString.ContainsKey("fn"))
                {
                    strFilenm = NavigationContext.QueryString["fn"];
                }

                txtBlkFilenm.Text = strFilenm;

            }
            catch (Exception myException)
            {
                // Any failure while setting up the page sends the user to the main page.
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnBackKeyPress(e);
                // Cancelling the default back action and navigating forward means the previous
                // page in the stack is not returned to.
                e.Cancel = true;
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
            catch (Exception myException)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
    }
}
