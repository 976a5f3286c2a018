// Stand-in of the Silverlight 2 runtime (System.Windows): the members SnowboardShop calls, a minimal
// layout pass, and what the host (the browser stand-in) needs to start the application and raise input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;

namespace System.Windows
{
    #region Values

    public enum Visibility
    {
        Visible, Collapsed
    }

    public enum HorizontalAlignment
    {
        Left, Center, Right, Stretch
    }

    public enum VerticalAlignment
    {
        Top, Center, Bottom, Stretch
    }

    public struct Point
    {
        public double X;
        public double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Size
    {
        public double Width;
        public double Height;

        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }

    public struct Rect
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;

        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public struct Duration
    {
        private TimeSpan timeSpan;

        public Duration(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
        }

        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
        }
    }

    public class PropertyPath
    {
        private string path;

        public PropertyPath(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }
    }

    #endregion

    #region Dependency properties

    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        private PropertyChangedCallback propertyChangedCallback;

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            this.propertyChangedCallback = propertyChangedCallback;
        }

        internal PropertyChangedCallback PropertyChangedCallback
        {
            get { return propertyChangedCallback; }
        }
    }

    public class DependencyProperty
    {
        private Type propertyType;
        private PropertyMetadata metadata;

        private DependencyProperty(Type propertyType, PropertyMetadata metadata)
        {
            this.propertyType = propertyType;
            this.metadata = metadata;
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            // The name and owner type are ignored and only the value type and metadata are kept,
            // whereas Silverlight records the property under its name and owner.
            return new DependencyProperty(propertyType, typeMetadata);
        }

        internal Type PropertyType
        {
            get { return propertyType; }
        }

        internal PropertyMetadata Metadata
        {
            get { return metadata; }
        }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        private object oldValue;
        private object newValue;

        internal DependencyPropertyChangedEventArgs(object oldValue, object newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public object OldValue
        {
            get { return oldValue; }
        }

        public object NewValue
        {
            get { return newValue; }
        }
    }

    public class DependencyObject
    {
        private Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (values.TryGetValue(dp, out value))
            {
                return value;
            }
            return dp.PropertyType.IsValueType ? Activator.CreateInstance(dp.PropertyType) : null;
        }

        /// <summary>
        /// The property's callback runs only when the value changes.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            object oldValue = GetValue(dp);
            // No type check is made, so a value of another type is stored as given, where
            // Silverlight's SetValue throws an ArgumentException.
            values[dp] = value;
            if (!object.Equals(oldValue, value) && dp.Metadata != null && dp.Metadata.PropertyChangedCallback != null)
            {
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(oldValue, value));
            }
        }
    }

    #endregion

    #region Events

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        private T oldValue;
        private T newValue;

        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public T OldValue
        {
            get { return oldValue; }
        }

        public T NewValue
        {
            get { return newValue; }
        }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        private Exception exceptionObject;

        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            this.exceptionObject = exceptionObject;
        }

        public Exception ExceptionObject
        {
            get { return exceptionObject; }
        }

        public bool Handled { get; set; }
    }

    #endregion

    #region Application

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class Application
    {
        private static Application current;
        private ResourceDictionary resources = new ResourceDictionary();

        public Application()
        {
            current = this;
        }

        public static Application Current
        {
            get { return current; }
        }

        public ResourceDictionary Resources
        {
            get { return resources; }
        }

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        /// <summary>
        /// Never raised in this stub, whereas Silverlight raises Exit when the application shuts
        /// down.
        /// </summary>
        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Applies the XAML embedded in the component's assembly under the name that follows
        /// "component/" in the URI to the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string location = resourceLocator.OriginalString;
            // Only the text after "component/" is used, as a manifest resource name in the
            // component's own assembly; the assembly named in the URI is ignored, whereas
            // Silverlight resolves the URI against that assembly's packaged resources.
            string name = location.Substring(location.IndexOf("component/") + "component/".Length);
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(name))
            {
                XamlLoader.LoadComponent(component, stream);
            }
        }

        /// <summary>
        /// Called by the host as the plug-in does once the application exists: raises Startup, then
        /// Loaded on the root visual.
        /// </summary>
        public void Start()
        {
            if (Startup != null)
            {
                Startup(this, new StartupEventArgs());
            }
            FrameworkElement root = RootVisual as FrameworkElement;
            if (root != null)
            {
                // Loaded is raised on the root visual only, at once; Silverlight raises it on each
                // element as it joins the tree.
                root.RaiseLoaded();
            }
        }

        /// <summary>
        /// Returns whether a handler of UnhandledException marked the exception handled.
        /// </summary>
        internal bool ReportUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null)
            {
                UnhandledException(this, e);
            }
            return e.Handled;
        }
    }

    #endregion

    #region Elements

    public class UIElement : DependencyObject
    {
        private UIElement parent;
        private Visibility visibility;

        public Visibility Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public System.Windows.Media.Transform RenderTransform { get; set; }

        public Size DesiredSize { get; private set; }

        public Size RenderSize { get; private set; }

        internal UIElement VisualParent
        {
            get { return parent; }
        }

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return new UIElement[0]; }
        }

        /// <summary>
        /// Makes this element the parent of child, when child is an element.
        /// </summary>
        internal void Adopt(object child)
        {
            UIElement element = child as UIElement;
            if (element != null)
            {
                element.parent = this;
            }
        }

        #region Input

        public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonDown;

        public event System.Windows.Input.MouseEventHandler MouseEnter;

        public event System.Windows.Input.MouseEventHandler MouseLeave;

        /// <summary>
        /// Raised by the host when the user presses the left button over this element.
        /// </summary>
        public void RaiseMouseLeftButtonDown()
        {
            // Raised on this element only; in Silverlight, MouseLeftButtonDown is a routed event
            // that bubbles up to the element's ancestors.
            if (MouseLeftButtonDown != null)
            {
                MouseLeftButtonDown(this, new System.Windows.Input.MouseButtonEventArgs());
            }
        }

        /// <summary>
        /// Raised by the host when the mouse moves onto (entering true) or off this element.
        /// </summary>
        public void RaiseMouseMove(bool entering)
        {
            System.Windows.Input.MouseEventHandler handler = entering ? MouseEnter : MouseLeave;
            if (handler != null)
            {
                handler(this, new System.Windows.Input.MouseEventArgs());
            }
        }

        #endregion

        #region Layout

        public void Measure(Size availableSize)
        {
            if (visibility == Visibility.Collapsed)
            {
                DesiredSize = new Size();
                RenderSize = new Size();
                return;
            }
            DesiredSize = MeasureCore(availableSize);
        }

        public void Arrange(Rect finalRect)
        {
            if (visibility == Visibility.Collapsed)
            {
                return;
            }
            RenderSize = ArrangeCore(finalRect);
        }

        /// <summary>
        /// Lays out this element as the root of its tree.
        /// </summary>
        public void UpdateLayout()
        {
            // The tree is measured with unbounded room and arranged at its own desired size,
            // whereas Silverlight sizes the root visual to the plug-in's area.
            Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Arrange(new Rect(0, 0, DesiredSize.Width, DesiredSize.Height));
        }

        internal virtual Size MeasureCore(Size availableSize)
        {
            return new Size();
        }

        internal virtual Size ArrangeCore(Rect finalRect)
        {
            return new Size(finalRect.Width, finalRect.Height);
        }

        #endregion
    }

    public class FrameworkElement : UIElement
    {
        private Dictionary<string, object> nameScope;

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        public string Name { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// This and VerticalAlignment default to Left and Top, the first enum members, where
        /// Silverlight defaults both to Stretch; the layout here never reads either alignment, so
        /// each child is arranged over its parent's whole area.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public double ActualWidth
        {
            get { return RenderSize.Width; }
        }

        public double ActualHeight
        {
            get { return RenderSize.Height; }
        }

        public DependencyObject Parent
        {
            get { return VisualParent; }
        }

        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// The names that the XAML loaded into this element holds.
        /// </summary>
        internal Dictionary<string, object> NameScope
        {
            get { return nameScope; }
            set { nameScope = value; }
        }

        public object FindName(string name)
        {
            for (UIElement element = this; element != null; element = element.VisualParent)
            {
                FrameworkElement scoped = element as FrameworkElement;
                if (scoped != null && scoped.nameScope != null)
                {
                    object found;
                    scoped.nameScope.TryGetValue(name, out found);
                    return found;
                }
            }
            return null;
        }

        #region Layout

        internal override Size MeasureCore(Size availableSize)
        {
            Size constraint = new Size(double.IsNaN(Width) ? availableSize.Width : Width, double.IsNaN(Height) ? availableSize.Height : Height);
            Size desired = MeasureOverride(constraint);
            return new Size(double.IsNaN(Width) ? desired.Width : Width, double.IsNaN(Height) ? desired.Height : Height);
        }

        internal override Size ArrangeCore(Rect finalRect)
        {
            Size size = new Size(double.IsNaN(Width) ? finalRect.Width : Width, double.IsNaN(Height) ? finalRect.Height : Height);
            ArrangeOverride(size);
            return size;
        }

        /// <summary>
        /// By default the children overlap: the desired size is the largest of theirs.
        /// </summary>
        protected virtual Size MeasureOverride(Size availableSize)
        {
            Size desired = new Size();
            foreach (UIElement child in VisualChildren)
            {
                child.Measure(availableSize);
                desired.Width = Math.Max(desired.Width, child.DesiredSize.Width);
                desired.Height = Math.Max(desired.Height, child.DesiredSize.Height);
            }
            return desired;
        }

        protected virtual Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in VisualChildren)
            {
                child.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            }
            return finalSize;
        }

        #endregion
    }

    #endregion
}
