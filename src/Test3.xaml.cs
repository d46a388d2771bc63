/*
 * Declares a phone page whose constructor loads its XAML and whose close button handler does
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
//---
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace PostCard2U
{
    public partial class Test3 : PhoneApplicationPage
    {
        public Test3()
        {
            InitializeComponent();
        }

        private void btnClose2_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
