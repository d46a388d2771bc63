// Stand-in for System.Windows.Controls of Silverlight for Windows Phone 7.1: only what PostCard2U uses.
using System;
using System.Collections.ObjectModel;
using System.Windows.Ink;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
        public double FontSize { get; set; }

        /// <summary>
        /// No focus is moved and the result is always true, whereas Silverlight returns false when
        /// the control cannot take focus.
        /// </summary>
        public bool Focus()
        {
            return true;
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Page : UserControl
    {
    }

    public class UIElementCollection : Collection<UIElement>
    {
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection();
        }

        public Brush Background { get; set; }
        public UIElementCollection Children { get; private set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length)
        {
            element.CanvasLeft = length;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.CanvasTop = length;
        }

        public static double GetLeft(UIElement element)
        {
            return element.CanvasLeft;
        }

        public static double GetTop(UIElement element)
        {
            return element.CanvasTop;
        }
    }

    public class InkPresenter : Canvas
    {
        public InkPresenter()
        {
            Strokes = new StrokeCollection();
        }

        public StrokeCollection Strokes { get; set; }
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class TextBlock : FrameworkElement
    {
        public TextBlock()
        {
            Text = "";
        }

        public string Text { get; set; }
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public Brush Foreground { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class TextBox : Control
    {
        string text = "";

        // Changing the text raises TextChanged; setting the same text raises nothing.
        public string Text
        {
            get { return text; }
            set
            {
                string changed = value ?? "";
                if (changed == text) return;
                text = changed;
                RaiseTextChanged();
            }
        }

        public event TextChangedEventHandler TextChanged;

        internal void RaiseTextChanged()
        {
            if (TextChanged != null) TextChanged(this, new TextChangedEventArgs());
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ContentControl
    {
        bool? isChecked = false;

        // Becoming checked raises Checked.
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked) return;
                isChecked = value;
                // Only Checked is ever raised: becoming false or null raises no Unchecked or
                // Indeterminate event, as Silverlight's CheckBox does.
                if (value == true && Checked != null) Checked(this, new RoutedEventArgs());
            }
        }

        public event RoutedEventHandler Checked;
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Popup : FrameworkElement
    {
        public UIElement Child { get; set; }
        public bool IsOpen { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class Rectangle : Shape
    {
    }
}
