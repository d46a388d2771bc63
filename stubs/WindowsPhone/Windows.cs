// Stand-in for System.Windows of Silverlight for Windows Phone 7.1: only what PostCard2U uses.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public class DependencyObject
    {
    }

    public class UIElement : DependencyObject
    {
        internal double CanvasLeft, CanvasTop;

        public Transform RenderTransform { get; set; }

        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event EventHandler<ManipulationStartedEventArgs> ManipulationStarted;
        public event EventHandler<ManipulationDeltaEventArgs> ManipulationDelta;
        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        /// <summary>
        /// Nothing is captured and the call always returns true, whereas Silverlight returns false
        /// when capture cannot be taken.
        /// </summary>
        public bool CaptureMouse()
        {
            return true;
        }

        // A finger dragged over the element through the given points (relative to the element).
        internal void Drag(IList<Point> points)
        {
            Point first = points[0], last = points[points.Count - 1];
            if (MouseLeftButtonDown != null) MouseLeftButtonDown(this, new MouseButtonEventArgs(first));
            if (ManipulationStarted != null) ManipulationStarted(this, new ManipulationStartedEventArgs(first));
            for (int i = 1; i < points.Count; i++)
            {
                if (MouseMove != null) MouseMove(this, new MouseEventArgs(points[i]));
                if (ManipulationDelta != null)
                    ManipulationDelta(this, new ManipulationDeltaEventArgs(new Point(points[i].X - points[i - 1].X, points[i].Y - points[i - 1].Y)));
            }
            if (MouseLeftButtonUp != null) MouseLeftButtonUp(this, new MouseButtonEventArgs(last));
            if (ManipulationCompleted != null) ManipulationCompleted(this, new ManipulationCompletedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        public double Width { get; set; }
        public double Height { get; set; }
        // No layout pass: the actual size is the size that was set.
        public double ActualWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }

        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Only an element the loader gave a name scope, the page root, finds names here; any other
        /// element returns null, unlike Silverlight, where an element finds the names of the scope
        /// it belongs to.
        /// </summary>
        public object FindName(string name)
        {
            object found = null;
            if (NameScope != null) NameScope.TryGetValue(name, out found);
            return found;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum TextWrapping { Wrap, NoWrap }

    public enum TextAlignment { Center, Left, Right, Justify }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel, Yes, No }

    // The phone shows the text; OK returns OK, OKCancel returns the user's answer.
    public static class MessageBox
    {
        internal static readonly List<string> Shown = new List<string>();
        internal static MessageBoxResult Answer = MessageBoxResult.OK;

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        /// <summary>
        /// Show records the text and returns at once with the answer set beforehand, unlike the
        /// phone, where Show blocks until the user taps a button.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Shown.Add(messageBoxText);
            return button == MessageBoxButton.OK ? MessageBoxResult.OK : Answer;
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
    }
}
