// Stand-in for System.Windows.Input and System.Windows.Ink of Silverlight for Windows Phone 7.1: only what PostCard2U uses.
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Input
{
    /// <summary>
    /// Only X and Y here. The Silverlight StylusPoint also carries a PressureFactor.
    /// </summary>
    public struct StylusPoint
    {
        public StylusPoint(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class StylusPointCollection : Collection<StylusPoint>
    {
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        readonly Point position;

        internal MouseEventArgs(Point position)
        {
            this.position = position;
        }

        // The phone raises the events on the element itself, so the position is relative to it.
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position)
        {
        }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class ManipulationStartedEventArgs : RoutedEventArgs
    {
        internal ManipulationStartedEventArgs(Point origin)
        {
            ManipulationOrigin = origin;
        }

        public Point ManipulationOrigin { get; private set; }
    }

    public class ManipulationDelta
    {
        public Point Translation { get; internal set; }
    }

    public class ManipulationDeltaEventArgs : RoutedEventArgs
    {
        internal ManipulationDeltaEventArgs(Point translation)
        {
            DeltaManipulation = new ManipulationDelta { Translation = translation };
        }

        public ManipulationDelta DeltaManipulation { get; private set; }
    }

    /// <summary>
    /// Empty in this stub. The Windows Phone class also reports TotalManipulation, FinalVelocities
    /// and IsInertial.
    /// </summary>
    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Ink
{
    public class DrawingAttributes
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public Color Color { get; set; }
    }

    public class Stroke
    {
        public Stroke()
        {
            StylusPoints = new System.Windows.Input.StylusPointCollection();
            DrawingAttributes = new DrawingAttributes();
        }

        public System.Windows.Input.StylusPointCollection StylusPoints { get; set; }
        public DrawingAttributes DrawingAttributes { get; set; }
    }

    public class StrokeCollection : Collection<Stroke>
    {
    }
}
