#pragma warning disable 1591

namespace PostCard2U {
    
    
    /// <summary>
    /// Photo_ViewAndMsg
    /// </summary>
    public partial class Photo_ViewAndMsg : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Grid ContentHeader;
        
        internal System.Windows.Controls.Button btnSave;
        
        internal System.Windows.Controls.TextBlock BlkPTSignPhoto;
        
        internal System.Windows.Controls.TextBlock txtBlkEmailAttach;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.ScrollViewer Scv;
        
        internal System.Windows.Controls.Canvas canvas1;
        
        internal System.Windows.Controls.Image image1;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows.Markup.XamlGenerator", "8.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) { return; }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/PostCard2U;component/Photo_ViewAndMsg.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentHeader = ((System.Windows.Controls.Grid)(this.FindName("ContentHeader")));
            this.btnSave = ((System.Windows.Controls.Button)(this.FindName("btnSave")));
            this.BlkPTSignPhoto = ((System.Windows.Controls.TextBlock)(this.FindName("BlkPTSignPhoto")));
            this.txtBlkEmailAttach = ((System.Windows.Controls.TextBlock)(this.FindName("txtBlkEmailAttach")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.Scv = ((System.Windows.Controls.ScrollViewer)(this.FindName("Scv")));
            this.canvas1 = ((System.Windows.Controls.Canvas)(this.FindName("canvas1")));
            this.image1 = ((System.Windows.Controls.Image)(this.FindName("image1")));
        }
    }
}

#pragma warning restore 1591
