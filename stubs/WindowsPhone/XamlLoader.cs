// Stand-in for the Silverlight XAML parser behind Application.LoadComponent: builds a page's element
// tree from its XAML, embedded in the app's assembly under the XAML's file name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        static readonly Dictionary<string, Type> StandInTypes = typeof(XamlLoader).Assembly.GetExportedTypes()
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

        static XDocument Read(Assembly assembly, string file)
        {
            using (Stream stream = assembly.GetManifestResourceStream(file))
            {
                if (stream == null) throw new InvalidOperationException("No page named " + file + " in " + assembly.GetName().Name);
                return XDocument.Load(stream);
            }
        }

        // The class that a page's XAML names in x:Class.
        internal static Type PageClass(Assembly assembly, string file)
        {
            XDocument page = Read(assembly, file);
            return assembly.GetType((string)page.Root.Attribute(X + "Class"), true);
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            string locator = resourceLocator.OriginalString;
            string file = locator.Substring(locator.IndexOf("component/", StringComparison.Ordinal) + "component/".Length);
            XDocument xaml = Read(component.GetType().Assembly, file);
            Dictionary<string, object> names = new Dictionary<string, object>();
            List<Action> handlers = new List<Action>();
            Fill(component, xaml.Root, component, names, handlers);
            FrameworkElement root = component as FrameworkElement;
            if (root != null) root.NameScope = names;
            foreach (Action attach in handlers) attach();
        }

        static object Create(XElement element, object component)
        {
            string ns = element.Name.NamespaceName;
            Type type = null;
            if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string clrNamespace = ns.Substring("clr-namespace:".Length).Split(';')[0];
                type = component.GetType().Assembly.GetType(clrNamespace + "." + element.Name.LocalName);
            }
            if (type == null) StandInTypes.TryGetValue(element.Name.LocalName, out type);
            if (type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            return Activator.CreateInstance(type);
        }

        static void Fill(object target, XElement element, object component, Dictionary<string, object> names, List<Action> handlers)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration) continue;
                if (attribute.Name.Namespace == X)
                {
                    if (attribute.Name.LocalName == "Name") names[attribute.Value] = target;
                    continue;
                }
                if (attribute.Name.Namespace != XNamespace.None) continue;
                string name = attribute.Name.LocalName;
                UIElement uiElement = target as UIElement;
                if (name == "Canvas.Left" && uiElement != null) Canvas.SetLeft(uiElement, double.Parse(attribute.Value, CultureInfo.InvariantCulture));
                if (name == "Canvas.Top" && uiElement != null) Canvas.SetTop(uiElement, double.Parse(attribute.Value, CultureInfo.InvariantCulture));
                // Attached properties other than Canvas.Left and Canvas.Top, such as Grid.Row, are
                // dropped here, while Silverlight applies them.
                if (name.Contains('.')) continue;
                EventInfo ev = target.GetType().GetEvent(name);
                if (ev != null)
                {
                    MethodInfo method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method == null) throw new MissingMethodException(component.GetType().Name, attribute.Value);
                    handlers.Add(() => ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, method)));
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(name);
                if (property == null || !property.CanWrite) continue;
                object value = Value(attribute.Value, property.PropertyType);
                if (value != null) property.SetValue(target, value);
                if (target is TextBox && name == "Text" && component is PhoneApplicationPage) ((PhoneApplicationPage)component).XamlTextBoxes.Add((TextBox)target);
            }

            foreach (XElement child in element.Elements())
            {
                string local = child.Name.LocalName;
                if (local.Contains('.'))
                {
                    FillProperty(target, child, local.Substring(local.IndexOf('.') + 1), component, names, handlers);
                    continue;
                }
                object item = Create(child, component);
                if (item == null) throw new NotSupportedException("The phone stand-in has no element " + local);
                Fill(item, child, component, names, handlers);
                // A child under any other kind of parent is built and named but attached nowhere,
                // where Silverlight would put it in that parent's content property or report an
                // error.
                if (target is Panel) ((Panel)target).Children.Add((UIElement)item);
                else if (target is ContentControl) ((ContentControl)target).Content = item;
                else if (target is UserControl) ((UserControl)target).Content = (UIElement)item;
                else if (target is Popup) ((Popup)target).Child = (UIElement)item;
                else if (target is Pivot) ((Pivot)target).Items.Add(item);
            }
            if (!element.HasElements && element.Value.Trim().Length > 0)
            {
                if (target is ContentControl) ((ContentControl)target).Content = element.Value.Trim();
                else if (target is TextBlock) ((TextBlock)target).Text = element.Value.Trim();
            }
        }

        // A property element: sets the property where the stand-in has it; elsewhere (RowDefinitions,
        // Resources, Clip, InputScope) its items are built where the stand-in has their type, and skipped where not.
        static void FillProperty(object target, XElement propertyElement, string propertyName, object component, Dictionary<string, object> names, List<Action> handlers)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            foreach (XElement child in propertyElement.Elements())
            {
                object item = Create(child, component);
                if (item == null)
                {
                    if (property != null) throw new NotSupportedException("The phone stand-in has no element " + child.Name.LocalName);
                    continue;
                }
                Fill(item, child, component, names, handlers);
                if (property == null) continue;
                ResourceDictionary dictionary = property.GetValue(target) as ResourceDictionary;
                if (dictionary != null) dictionary[(string)child.Attribute(X + "Key")] = item;
                else property.SetValue(target, item);
            }
        }

        static object Value(string text, Type type)
        {
            if (text.StartsWith("{", StringComparison.Ordinal)) return Markup(text);
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(string) || t == typeof(object)) return text;
            if (t == typeof(double)) return text == "Auto" ? double.NaN : double.Parse(text, CultureInfo.InvariantCulture);
            if (t == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
            if (t == typeof(bool)) return bool.Parse(text);
            if (t.IsEnum) return Enum.Parse(t, text, true);
            if (t == typeof(Brush)) return new SolidColorBrush(ParseColor(text));
            if (t == typeof(FontFamily)) return new FontFamily(text);
            // Text for any other property type, such as a Thickness, gives null and the property
            // keeps its default, where Silverlight would convert the text or throw.
            return null;
        }

        static Color ParseColor(string text)
        {
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = text.Substring(1);
                if (hex.Length == 6) hex = "FF" + hex;
                uint argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }
            return (Color)typeof(Colors).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase).GetValue(null);
        }

        // {StaticResource K}: the application's resource where present (the Phone* theme resources are the phone's: left unset).
        // {Binding Path=A.B, Source={StaticResource K}}: the value read once from that source.
        static object Markup(string text)
        {
            Match resource = Regex.Match(text, @"^\{StaticResource\s+(\w+)\}$");
            if (resource.Success) return StaticResource(resource.Groups[1].Value);
            Match binding = Regex.Match(text, @"^\{Binding\s+Path=([\w.]+),\s*Source=\{StaticResource\s+(\w+)\}\}$");
            // Any other markup extension, such as a Binding to the DataContext or a
            // TemplateBinding, gives null, so the property keeps its default instead of being
            // bound.
            if (!binding.Success) return null;
            object value = StaticResource(binding.Groups[2].Value);
            foreach (string step in binding.Groups[1].Value.Split('.'))
            {
                if (value == null) return null;
                value = value.GetType().GetProperty(step).GetValue(value);
            }
            return value;
        }

        static object StaticResource(string key)
        {
            object value = null;
            // A missing key gives null and the property stays unset, whereas Silverlight fails the
            // page load when a StaticResource cannot be found.
            if (Application.Current != null) Application.Current.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
