// Stand-in of Silverlight's XAML parser (System.Windows.Markup): only what SnowboardShop's XAML uses.
// The default namespace maps to the stand-in's System.Windows.* namespaces, clr-namespace prefixes to
// their assemblies; attributes are set by plain string conversion, event attributes hook the root's
// handlers by name, x:Name goes into the root's name scope, child elements fill the content property
// and x:Key entries a dictionary, and a ControlTemplate's content waits until a control applies it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            return XamlLoader.Load(XElement.Parse(xaml));
        }
    }

    internal class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces = { "System.Windows.Controls", "System.Windows.Shapes", "System.Windows" };

        private object root;
        private Dictionary<string, object> names = new Dictionary<string, object>();

        private XamlLoader(object root)
        {
            this.root = root;
        }

        /// <summary>
        /// Applies the XAML in the stream to an existing root, as InitializeComponent does.
        /// </summary>
        internal static void LoadComponent(object component, Stream stream)
        {
            XamlLoader loader = new XamlLoader(component);
            loader.Apply(component, XElement.Load(stream));
            loader.KeepNames(component);
        }

        /// <summary>
        /// Creates the object that the element describes, with a name scope of its own.
        /// </summary>
        internal static object Load(XElement element)
        {
            XamlLoader loader = new XamlLoader(null);
            object created = loader.Create(element);
            loader.KeepNames(created);
            return created;
        }

        private void KeepNames(object target)
        {
            FrameworkElement element = target as FrameworkElement;
            if (element != null)
            {
                element.NameScope = names;
            }
        }

        private object Create(XElement element)
        {
            if (element.Name.LocalName == "ControlTemplate")
            {
                return new ControlTemplate(element.Elements().FirstOrDefault());
            }
            object created = Activator.CreateInstance(ResolveType(element.Name));
            Apply(created, element);
            return created;
        }

        private Type ResolveType(XName name)
        {
            string ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:"))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(';');
                Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : root.GetType().Assembly;
                return assembly.GetType(parts[0] + "." + name.LocalName, true);
            }
            foreach (string candidate in DefaultNamespaces)
            {
                Type type = typeof(UIElement).Assembly.GetType(candidate + "." + name.LocalName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new XamlParseException("Unknown element " + name.LocalName);
        }

        private void Apply(object target, XElement element)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.IsNamespaceDeclaration || (attribute.Name.Namespace == X && name != "Name"))
                {
                    continue;
                }
                if (name == "Name")
                {
                    names[attribute.Value] = target;
                }
                EventInfo eventInfo = type.GetEvent(name);
                if (eventInfo != null)
                {
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, attribute.Value));
                }
                else
                {
                    // An attribute that names no property of the type, such as an attached
                    // Grid.Row, fails here with a NullReferenceException; Silverlight sets
                    // attached properties and reports unknown attributes with a
                    // XamlParseException.
                    PropertyInfo property = type.GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType), null);
                }
            }
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    AddChild(target, child);
                    continue;
                }
                // A property element only adds its children to the collection that the property
                // already holds; Silverlight also lets a property element set a single-valued
                // property, such as Border.Child, from its one child.
                object collection = type.GetProperty(child.Name.LocalName.Substring(dot + 1)).GetValue(target, null);
                foreach (XElement item in child.Elements())
                {
                    AddChild(collection, item);
                }
            }
        }

        private void AddChild(object parent, XElement element)
        {
            object child = Create(element);
            IDictionary dictionary = parent as IDictionary;
            if (dictionary != null)
            {
                dictionary[element.Attribute(X + "Key").Value] = child;
                return;
            }
            PropertyInfo collection = parent.GetType().GetProperty("Children") ?? parent.GetType().GetProperty("Items");
            if (collection != null)
            {
                ((IList)collection.GetValue(parent, null)).Add(child);
            }
            else
            {
                parent.GetType().GetProperty("Content").SetValue(parent, child, null);
            }
        }

        /// <summary>
        /// Only enums, nullable types, ImageSource, object and what Convert.ChangeType handles are
        /// converted; Silverlight's parser also runs type converters, such as a color name for a
        /// Brush, and markup extensions such as {StaticResource}, which here stay plain text or
        /// fail.
        /// </summary>
        private static object Convert(string value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                return Enum.Parse(target, value);
            }
            if (target == typeof(ImageSource))
            {
                return new BitmapImage(new Uri(value, UriKind.Relative));
            }
            if (target == typeof(object))
            {
                return value;
            }
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message)
        {
        }
    }
}
