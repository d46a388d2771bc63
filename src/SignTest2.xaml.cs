/*
 * A message page whose constructor only loads its XAML; the handlers wired to its size button,
 * size box, close button and message box have empty bodies.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    public partial class SignTest2 : PhoneApplicationPage
    {
        public SignTest2()
        {
            
            InitializeComponent();
            
        }

        /// <summary>
        /// The click is handled but causes no action, unlike the matching button on the drawing
        /// page.
        /// </summary>
        private void btnAnyNo_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void txtSize2_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }
    }
}
