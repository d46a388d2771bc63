using System.Globalization;
using System.Windows;
using Microsoft.Phone.Controls;

namespace PostCard2U
{
    public partial class App : Application
    {
        // Frame that the pages are shown in
        public PhoneApplicationFrame RootFrame { get; private set; }

        // Language of the phone: ja-JP, zh-CN, en-US
        public string LanCode { get; private set; }

        // Constructor
        public App()
        {
            InitializeComponent();
            RootFrame = new PhoneApplicationFrame();
            LanCode = CultureInfo.CurrentUICulture.Name;
        }
    }
}
