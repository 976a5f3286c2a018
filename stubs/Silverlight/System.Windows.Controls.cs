// Stand-in of the Silverlight 2 controls (System.Windows.Controls): the members SnowboardShop and its
// XAML use; setters raise what the real controls raise, and the host raises clicks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Vertical is listed first here, so its value is 0, unlike Silverlight, where Horizontal is 0
    /// and Vertical is 1.
    /// </summary>
    public enum Orientation
    {
        Vertical, Horizontal
    }

    public enum ScrollBarVisibility
    {
        Disabled, Auto, Hidden, Visible
    }

    public enum MediaElementState
    {
        Closed, Playing, Paused
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// A template's content stays XAML until a control applies it.
    /// </summary>
    public class ControlTemplate
    {
        private System.Xml.Linq.XElement content;

        internal ControlTemplate(System.Xml.Linq.XElement content)
        {
            this.content = content;
        }

        internal FrameworkElement LoadContent()
        {
            return (FrameworkElement)XamlLoader.Load(content);
        }
    }

    public class Control : FrameworkElement
    {
        private FrameworkElement templateRoot;

        public ControlTemplate Template { get; set; }

        public bool ApplyTemplate()
        {
            if (Template == null || templateRoot != null)
            {
                return false;
            }
            templateRoot = Template.LoadContent();
            Adopt(templateRoot);
            OnApplyTemplate();
            return true;
        }

        public virtual void OnApplyTemplate()
        {
        }

        /// <summary>
        /// With no template applied, templateRoot is null and this stub throws
        /// NullReferenceException, unlike Silverlight, which returns null when it finds no template
        /// child by that name.
        /// </summary>
        protected DependencyObject GetTemplateChild(string childName)
        {
            return templateRoot.FindName(childName) as DependencyObject;
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return templateRoot == null ? base.VisualChildren : new UIElement[] { templateRoot }; }
        }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            // Content that is not a UIElement, such as a string, gives no visual child in this
            // stub, unlike Silverlight, which shows it through the template's ContentPresenter.
            get { return content is UIElement ? new UIElement[] { (UIElement)content } : base.VisualChildren; }
        }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return content == null ? base.VisualChildren : new UIElement[] { content }; }
        }
    }

    public class ItemsControl : Control
    {
        private UIElementCollection items;

        public ItemsControl()
        {
            items = new UIElementCollection(this);
        }

        public UIElementCollection Items
        {
            get { return items; }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return items; }
        }
    }

    #region Panels

    public class Panel : FrameworkElement
    {
        private UIElementCollection children;

        public Panel()
        {
            children = new UIElementCollection(this);
        }

        public UIElementCollection Children
        {
            get { return children; }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            bool vertical = Orientation == Orientation.Vertical;
            double along = 0;
            double across = 0;
            foreach (UIElement child in Children)
            {
                child.Measure(vertical ? new Size(availableSize.Width, double.PositiveInfinity) : new Size(double.PositiveInfinity, availableSize.Height));
                along += vertical ? child.DesiredSize.Height : child.DesiredSize.Width;
                across = Math.Max(across, vertical ? child.DesiredSize.Width : child.DesiredSize.Height);
            }
            return vertical ? new Size(across, along) : new Size(along, across);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double offset = 0;
            foreach (UIElement child in Children)
            {
                if (Orientation == Orientation.Vertical)
                {
                    child.Arrange(new Rect(0, offset, finalSize.Width, child.DesiredSize.Height));
                    offset += child.DesiredSize.Height;
                }
                else
                {
                    child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, finalSize.Height));
                    offset += child.DesiredSize.Width;
                }
            }
            return finalSize;
        }
    }

    #endregion

    #region Controls

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// Raised by the host when the user clicks the button.
        /// </summary>
        public void RaiseClick()
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }
    }

    public class CheckBox : ContentControl
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                // Setting null raises Unchecked in this stub, unlike Silverlight, which raises
                // Indeterminate for null.
                RoutedEventHandler handler = value == true ? Checked : Unchecked;
                if (handler != null)
                {
                    handler(this, new RoutedEventArgs());
                }
            }
        }
    }

    public class Slider : System.Windows.Controls.Primitives.RangeBase
    {
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Text starts as null in this stub, unlike Silverlight, where it starts as an empty
        /// string.
        /// </summary>
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        public Stretch Stretch { get; set; }
    }

    public class MediaElement : FrameworkElement
    {
        public MediaElementState CurrentState { get; private set; }

        /// <summary>
        /// The state changes at once and no CurrentStateChanged event is raised, unlike
        /// Silverlight, which changes the state asynchronously and raises that event.
        /// </summary>
        public void Play()
        {
            CurrentState = MediaElementState.Playing;
        }

        public void Pause()
        {
            CurrentState = MediaElementState.Paused;
        }
    }

    /// <summary>
    /// A requested offset is kept as asked and clamped to 0..scrollable by the next layout pass,
    /// against the extent that pass computes.
    /// </summary>
    public class ScrollViewer : ContentControl
    {
        private double horizontalOffset;
        private double verticalOffset;

        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

        public Visibility ComputedHorizontalScrollBarVisibility { get; private set; }

        public Visibility ComputedVerticalScrollBarVisibility { get; private set; }

        public double ExtentWidth { get; private set; }

        public double ExtentHeight { get; private set; }

        public double ViewportWidth { get; private set; }

        public double ViewportHeight { get; private set; }

        public double HorizontalOffset
        {
            get { return horizontalOffset; }
        }

        public double VerticalOffset
        {
            get { return verticalOffset; }
        }

        public double ScrollableWidth
        {
            get { return Math.Max(0, ExtentWidth - ViewportWidth); }
        }

        public double ScrollableHeight
        {
            get { return Math.Max(0, ExtentHeight - ViewportHeight); }
        }

        public void ScrollToHorizontalOffset(double offset)
        {
            horizontalOffset = offset;
        }

        public void ScrollToVerticalOffset(double offset)
        {
            verticalOffset = offset;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            UIElement content = Content as UIElement;
            Size extent = new Size();
            if (content != null)
            {
                content.Measure(new Size(HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled ? availableSize.Width : double.PositiveInfinity,
                    VerticalScrollBarVisibility == ScrollBarVisibility.Disabled ? availableSize.Height : double.PositiveInfinity));
                extent = content.DesiredSize;
            }
            ExtentWidth = extent.Width;
            ExtentHeight = extent.Height;
            return new Size(double.IsInfinity(availableSize.Width) ? extent.Width : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? extent.Height : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            ViewportWidth = finalSize.Width;
            ViewportHeight = finalSize.Height;
            horizontalOffset = Math.Max(0, Math.Min(horizontalOffset, ScrollableWidth));
            verticalOffset = Math.Max(0, Math.Min(verticalOffset, ScrollableHeight));
            ComputedHorizontalScrollBarVisibility = Computed(HorizontalScrollBarVisibility, ExtentWidth > ViewportWidth);
            ComputedVerticalScrollBarVisibility = Computed(VerticalScrollBarVisibility, ExtentHeight > ViewportHeight);
            UIElement content = Content as UIElement;
            if (content != null)
            {
                content.Arrange(new Rect(-horizontalOffset, -verticalOffset, Math.Max(ExtentWidth, ViewportWidth), Math.Max(ExtentHeight, ViewportHeight)));
            }
            return finalSize;
        }

        private static Visibility Computed(ScrollBarVisibility visibility, bool overflows)
        {
            return visibility == ScrollBarVisibility.Visible || (visibility == ScrollBarVisibility.Auto && overflows) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    #endregion
}

namespace System.Windows.Controls.Primitives
{
    public class RangeBase : Control
    {
        private double value;

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public double Value
        {
            get { return value; }
            set
            {
                double oldValue = this.value;
                // The value is stored without being kept within Minimum..Maximum, unlike
                // Silverlight's RangeBase, which constrains Value to that range.
                this.value = value;
                if (oldValue != value && ValueChanged != null)
                {
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(oldValue, value));
                }
            }
        }
    }

    public class Selector : ItemsControl
    {
        /// <summary>
        /// Here it is a plain property that starts at 0 and raises nothing when changed, unlike
        /// Silverlight, where it starts at -1 and a change raises SelectionChanged.
        /// </summary>
        public int SelectedIndex { get; set; }
    }
}
