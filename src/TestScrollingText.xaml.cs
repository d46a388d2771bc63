/*
 * Page with no logic beyond loading its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    public partial class TestScrollingText : PhoneApplicationPage
    {
        public TestScrollingText()
        {
            InitializeComponent();
        }
    }
}
