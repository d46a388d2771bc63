// Stand-in for the phone itself: starts PostCard2U as the phone does (its manifest's start page, or a
// pinned tile's URI) and turns a user's touches, typed as commands, into the events the app listens to.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using PostCard2U;

namespace PhoneShell
{
    public class Phone
    {
        public Phone()
        {
            ShellTile.Pinned.Clear();
            PhotoChooserTask.Open = null;
            MessageBox.Answer = MessageBoxResult.OK;
            Messages = new List<string>();
        }

        public App App { get; private set; }
        public bool Closed { get; private set; }
        // The message boxes the last command raised.
        public List<string> Messages { get; private set; }
        public PhoneApplicationPage Page { get { return App.RootFrame.Content as PhoneApplicationPage; } }
        public string PageUri { get { return Closed ? "(closed)" : App.RootFrame.CurrentSource.OriginalString; } }

        public T Find<T>(string name) where T : class
        {
            T element = Page.FindName(name) as T;
            if (element == null) throw new ArgumentException("No " + typeof(T).Name + " named " + name + " on " + PageUri);
            return element;
        }

        // Starts the app at its manifest's start page.
        public string Start()
        {
            XDocument manifest = XDocument.Load(typeof(App).Assembly.GetManifestResourceStream("WMAppManifest.xml"));
            return Start("/" + (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage"));
        }

        public string Start(string uri)
        {
            PhotoChooserTask.Open = null;
            Closed = false;
            string error = Act(() =>
            {
                App = new App();
                App.RootFrame.Navigate(new Uri(uri, UriKind.Relative));
            });
            return Status(error);
        }

        // Runs one typed command; returns what the phone shows after it.
        public string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string name = words.Length > 1 ? words[1] : null;
            string rest = words.Length > 2 ? words[2] : "";
            StringBuilder shown = new StringBuilder();
            string error = null;
            Messages = new List<string>();
            if (command == "tiles")
            {
                int n = 0;
                foreach (ShellTile tile in ShellTile.ActiveTiles)
                {
                    StandardTileData data = tile.Data as StandardTileData;
                    shown.AppendLine(++n + ": " + tile.Data.Title + " | " + (data == null ? "" : data.BackTitle + " | " + data.BackContent) + " | " + tile.NavigationUri.OriginalString);
                }
                return shown + (Closed ? "" : Status(null));
            }
            if (command == "tile")
            {
                ShellTile tile = ShellTile.ActiveTiles.ElementAtOrDefault(int.Parse(name) - 1);
                return tile == null ? "error: no tile " + name + "\n" : Start(tile.NavigationUri.OriginalString);
            }
            if (Closed) return "error: the app is closed\n";
            switch (command)
            {
                case "show": shown.Append(Show()); break;
                case "tap": error = Act(() => Tap(name)); break;
                // Typing puts the whole text in at once, so a handler sees a single TextChanged,
                // unlike the phone's keyboard, where each key press changes the text and raises
                // TextChanged.
                case "type": error = Act(() => Find<TextBox>(name).Text = rest.Replace("\\n", "\n")); break;
                case "draw": error = Act(() => Find<UIElement>(name).Drag(Points(rest))); break;
                case "pick": error = Act(() => Pick(name)); break;
                case "answer": MessageBox.Answer = name == "cancel" ? MessageBoxResult.Cancel : MessageBoxResult.OK; break;
                case "back": error = Act(Back); break;
                default: error = "unknown command " + command; break;
            }
            return shown + Status(error);
        }

        string Status(string error)
        {
            StringBuilder status = new StringBuilder();
            if (error != null) status.AppendLine("error: " + error);
            foreach (string message in Messages) status.AppendLine("message: " + message);
            status.AppendLine("page: " + PageUri);
            return status.ToString();
        }

        // A touch: the app's handlers run, then the navigations they asked for.
        string Act(Action touch)
        {
            MessageBox.Shown.Clear();
            string error = null;
            try
            {
                touch();
                if (!Closed) App.RootFrame.RunNavigations();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            Messages = MessageBox.Shown.ToList();
            return error;
        }

        void Tap(string name)
        {
            object element = Page.FindName(name);
            // A tap raises Click at once with no press, release or pointer events before it,
            // unlike the phone, where Click follows the finger's press and release on the button.
            if (element is Button) ((Button)element).RaiseClick();
            else if (element is CheckBox) ((CheckBox)element).IsChecked = ((CheckBox)element).IsChecked != true;
            else throw new ArgumentException("No button or check box named " + name);
        }

        void Pick(string path)
        {
            if (PhotoChooserTask.Open == null) throw new InvalidOperationException("No photo chooser is open");
            PhotoChooserTask.Open.Complete(path);
        }

        void Back()
        {
            CancelEventArgs args = new CancelEventArgs();
            Page.OnBackKeyPress(args);
            if (args.Cancel) return;
            if (App.RootFrame.CanGoBack) App.RootFrame.GoBackNow();
            else Closed = true;
        }

        static List<Point> Points(string text)
        {
            List<Point> points = new List<Point>();
            foreach (string pair in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = pair.Split(',');
                points.Add(new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture)));
            }
            if (points.Count == 0) throw new ArgumentException("draw needs points x,y");
            return points;
        }

        // The page's named elements, and what each Canvas holds.
        string Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> named in Page.NameScope)
            {
                text.Append(named.Key + " (" + named.Value.GetType().Name + ")");
                if (named.Value is TextBlock) text.Append(" Text=\"" + ((TextBlock)named.Value).Text + "\"");
                if (named.Value is TextBox) text.Append(" Text=\"" + ((TextBox)named.Value).Text + "\"");
                if (named.Value is ContentControl && ((ContentControl)named.Value).Content is string) text.Append(" Content=\"" + ((ContentControl)named.Value).Content + "\"");
                if (named.Value is CheckBox) text.Append(" IsChecked=" + ((CheckBox)named.Value).IsChecked);
                if (named.Value is Popup) text.Append(" IsOpen=" + ((Popup)named.Value).IsOpen);
                if (named.Value is InkPresenter) text.Append(" Strokes=" + ((InkPresenter)named.Value).Strokes.Count);
                if (named.Value is TranslateTransform) text.Append(" X=" + Number(((TranslateTransform)named.Value).X) + " Y=" + Number(((TranslateTransform)named.Value).Y));
                text.AppendLine();
                Canvas canvas = named.Value as Canvas;
                if (canvas == null) continue;
                if (!double.IsNaN(canvas.Width)) text.AppendLine("  size " + Number(canvas.Width) + "x" + Number(canvas.Height));
                foreach (UIElement child in canvas.Children) text.AppendLine("  - " + Describe(child));
            }
            return text.ToString();
        }

        static string Describe(UIElement element)
        {
            StringBuilder text = new StringBuilder(element.GetType().Name);
            text.Append(" at " + Number(Canvas.GetLeft(element)) + "," + Number(Canvas.GetTop(element)));
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null && !double.IsNaN(fe.Width) && !double.IsNaN(fe.Height)) text.Append(" " + Number(fe.Width) + "x" + Number(fe.Height));
            TextBlock block = element as TextBlock;
            if (block != null)
            {
                text.Append(" \"" + block.Text + "\"");
                if (block.FontSize > 0) text.Append(" size " + Number(block.FontSize));
                if (block.FontFamily != null) text.Append(" " + block.FontFamily.Source);
                if (block.Foreground is SolidColorBrush) text.Append(" " + ((SolidColorBrush)block.Foreground).Color);
            }
            if (element.RenderTransform is RotateTransform) text.Append(" rotated " + Number(((RotateTransform)element.RenderTransform).Angle));
            Image image = element as Image;
            if (image != null && image.Source is BitmapSource) text.Append(" picture " + ((BitmapSource)image.Source).PixelWidth + "x" + ((BitmapSource)image.Source).PixelHeight);
            return text.ToString();
        }

        static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
