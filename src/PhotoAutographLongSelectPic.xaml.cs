/*
 * Lets the user pick a photo with the phone's photo chooser and passes it on to the long-autograph
 * page. The chooser is made once in the constructor with its Completed handler attached, and the
 * select button opens it. An OK result puts the picked stream into the shared ImageStore and moves
 * to PhotoAutographLongSelect.xaml. A cancel leaves the page as it is, and an exception in either
 * step shows the try-again message.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace PostCard2U
{
    // select a photo for the long autograph
    public partial class PhotoAutographLongSelectPic : PhoneApplicationPage
    {
        private PhotoChooserTask photoChooserTask;

        public PhotoAutographLongSelectPic()
        {
            InitializeComponent();
            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);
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
                    // ImageStore holds one picked photo at a time, so the previous stream is
                    // disposed before the new one replaces it.
                    if (ImageStore.imageStream != null) ImageStore.imageStream.Dispose();
                    ImageStore.imageStream = e.ChosenPhoto;
                    NavigationService.Navigate(new Uri("/PhotoAutographLongSelect.xaml", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                MessageBox.Show(PostCard2U.Resources.AppResources.MsgTryAgain, "", MessageBoxButton.OK);
            }
        }
    }
}
