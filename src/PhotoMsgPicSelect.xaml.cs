/*
 * Lets the user pick a photo with the phone's chooser and then opens a page chosen by the caller.
 * OnNavigatedTo reads the optional TN value as the title and PN as the next page, and the select
 * button opens the chooser made in the constructor. An OK result stores the picked stream in the
 * shared ImageStore and navigates to the PN page. A cancel does nothing.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace PostCard2U
{
    // select a photo, then go on to the page PN
    public partial class PhotoMsgPicSelect : PhoneApplicationPage
    {
        private PhotoChooserTask photoChooserTask;
        /// <summary>
        /// Page file from the PN query value. It stays null when PN is absent, and then the OK
        /// result navigates to "/" alone.
        /// </summary>
        string strNextPage;

        public PhotoMsgPicSelect()
        {
            InitializeComponent();
            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                // TN and PN are each read only when present. Any failure here shows the try-again
                // message and leaves the page open.
                if (NavigationContext.QueryString.ContainsKey("TN"))
                {
                    txtBlkTitle.Text = NavigationContext.QueryString["TN"];
                }
                if (NavigationContext.QueryString.ContainsKey("PN"))
                {
                    strNextPage = NavigationContext.QueryString["PN"];
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                photoChooserTask.Show();
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }

        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            try
            {
                if (e.TaskResult == TaskResult.OK)
                {
                    if (ImageStore.imageStream != null) ImageStore.imageStream.Dispose();
                    ImageStore.imageStream = e.ChosenPhoto;
                    // PN is joined to the app root. For example, PN=PhotoMsgSelect.xaml gives
                    // /PhotoMsgSelect.xaml.
                    NavigationService.Navigate(new Uri("/" + strNextPage, UriKind.Relative));
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
    }
}
