// Stand-in for Microsoft.Phone (Controls, Shell, Tasks, Info, Net.NetworkInformation) and
// System.Windows.Navigation of Windows Phone 7.1: only what PostCard2U uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    /// <summary>
    /// Carries nothing here. The real class also gives the navigation's Uri and Content, and on
    /// Windows Phone 7.1 its NavigationMode.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public class JournalEntry
    {
        internal JournalEntry(Uri source, Microsoft.Phone.Controls.PhoneApplicationPage page)
        {
            Source = source;
            Page = page;
        }

        internal Uri Source { get; private set; }
        internal Microsoft.Phone.Controls.PhoneApplicationPage Page { get; private set; }
    }

    public sealed class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public IEnumerable<JournalEntry> BackStack { get { return frame.BackStack; } }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public JournalEntry RemoveBackEntry()
        {
            return frame.RemoveBackEntry();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation { Portrait = 1, Landscape = 2, PortraitOrLandscape = 3 }

    public class PhoneApplicationPage : Page
    {
        internal PhoneApplicationFrame Frame;
        // Text boxes whose text the page's XAML sets: the phone raises TextChanged for that text when the page is first shown.
        internal List<TextBox> XamlTextBoxes = new List<TextBox>();

        public SupportedPageOrientation SupportedOrientations { get; set; }
        public NavigationService NavigationService { get { return Frame == null ? null : Frame.Service; } }
        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }

    // The app's frame. Navigations are queued and handled one at a time, as on the phone,
    // when the phone runs them (after each touch); the back stack keeps the pages that were left.
    public class PhoneApplicationFrame : ContentControl
    {
        readonly List<JournalEntry> backStack = new List<JournalEntry>();
        readonly Queue<Action> pending = new Queue<Action>();

        public PhoneApplicationFrame()
        {
            Service = new NavigationService(this);
        }

        internal NavigationService Service { get; private set; }
        public Uri CurrentSource { get; private set; }
        public bool CanGoBack { get { return backStack.Count > 0; } }
        public IEnumerable<JournalEntry> BackStack { get { return Enumerable.Reverse(backStack).ToList(); } }

        public bool Navigate(Uri source)
        {
            pending.Enqueue(() => Show(source));
            return true;
        }

        public JournalEntry RemoveBackEntry()
        {
            if (backStack.Count == 0) return null;
            JournalEntry last = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            return last;
        }

        internal void RunNavigations()
        {
            try
            {
                while (pending.Count > 0) pending.Dequeue()();
            }
            finally
            {
                pending.Clear();
                System.Windows.Media.Imaging.BitmapImage.FinishDecoding();
            }
        }

        // Going back shows the page that was left: it gets OnNavigatedTo, then Loaded, as on the phone.
        internal void GoBackNow()
        {
            JournalEntry entry = RemoveBackEntry();
            PhoneApplicationPage left = Content as PhoneApplicationPage;
            if (left != null) left.OnNavigatedFrom(new NavigationEventArgs());
            Content = entry.Page;
            CurrentSource = entry.Source;
            entry.Page.OnNavigatedTo(new NavigationEventArgs());
            entry.Page.RaiseLoaded();
        }

        void Show(Uri source)
        {
            string uri = source.OriginalString;
            int q = uri.IndexOf('?');
            string file = (q < 0 ? uri : uri.Substring(0, q)).TrimStart('/');
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (q >= 0)
            {
                foreach (string pair in uri.Substring(q + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0) query[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            Type pageType = XamlLoader.PageClass(Application.Current.GetType().Assembly, file);
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
            page.Frame = this;
            page.NavigationContext = new NavigationContext(query);
            PhoneApplicationPage left = Content as PhoneApplicationPage;
            if (left != null)
            {
                left.OnNavigatedFrom(new NavigationEventArgs());
                backStack.Add(new JournalEntry(CurrentSource, left));
            }
            Content = page;
            CurrentSource = source;
            page.OnNavigatedTo(new NavigationEventArgs());
            page.RaiseLoaded();
            foreach (TextBox box in page.XamlTextBoxes) box.RaiseTextChanged();
        }
    }

    public class PivotItem : ContentControl
    {
    }

    public class Pivot : Control
    {
        public Pivot()
        {
            Items = new Collection<object>();
        }

        public Collection<object> Items { get; private set; }
    }
}

namespace Microsoft.Phone.Shell
{
    public abstract class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
    }

    // The tiles pinned on the phone's start screen, in memory.
    public sealed class ShellTile
    {
        internal static readonly List<ShellTile> Pinned = new List<ShellTile>();

        ShellTile(Uri navigationUri, ShellTileData data)
        {
            NavigationUri = navigationUri;
            Data = data;
        }

        internal ShellTileData Data { get; private set; }
        public Uri NavigationUri { get; private set; }
        public static IEnumerable<ShellTile> ActiveTiles { get { return Pinned.ToList(); } }

        /// <summary>
        /// On the phone, creating a second tile with the same navigation URI throws. This list
        /// accepts duplicates.
        /// </summary>
        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            Pinned.Add(new ShellTile(navigationUri, initialData));
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; internal set; }
    }

    public class PhotoResult : TaskEventArgs
    {
        public Stream ChosenPhoto { get; internal set; }
        public string OriginalFileName { get; internal set; }
    }

    // Show opens the phone's picker; the user's pick (or cancel) raises Completed.
    public class PhotoChooserTask
    {
        internal static PhotoChooserTask Open;

        public event EventHandler<PhotoResult> Completed;

        /// <summary>
        /// Unlike the phone, no chooser appears and the app keeps running. This only records the
        /// task as open until Complete raises Completed, with Cancel for a null path.
        /// </summary>
        public void Show()
        {
            Open = this;
        }

        internal void Complete(string path)
        {
            Open = null;
            PhotoResult result = new PhotoResult { TaskResult = path == null ? TaskResult.Cancel : TaskResult.OK };
            if (path != null)
            {
                result.ChosenPhoto = new MemoryStream(File.ReadAllBytes(path));
                result.OriginalFileName = Path.GetFullPath(path);
            }
            if (Completed != null) Completed(this, result);
        }
    }
}

namespace Microsoft.Phone.Info
{
    /// <summary>
    /// Empty here. The phone's DeviceStatus exposes device and memory properties such as
    /// DeviceTotalMemory.
    /// </summary>
    public static class DeviceStatus
    {
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class DeviceNetworkInformation
    {
    }
}
