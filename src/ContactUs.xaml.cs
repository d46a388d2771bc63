/*
 * Code-behind for a phone page whose constructor only loads the XAML-defined interface and adds no
 * behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;

namespace PostCard2U
{
    public partial class ContactUs : PhoneApplicationPage
    {
        public ContactUs()
        {
            InitializeComponent();
        }
   }
}
