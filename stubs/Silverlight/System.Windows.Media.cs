// Stand-in of Silverlight 2's media, animation, shapes and input types (System.Windows.Media.*,
// System.Windows.Shapes, System.Windows.Input), with placeholders for the namespaces that SnowboardShop
// only names in a using (System.Windows.Ink, System.Windows.Documents).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Threading;

namespace System.Windows.Media
{
    public enum Stretch
    {
        None, Fill, Uniform, UniformToFill
    }

    public abstract class Transform : DependencyObject
    {
    }

    public sealed class TranslateTransform : Transform
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return new List<UIElement>(((UIElement)reference).VisualChildren).Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return new List<UIElement>(((UIElement)reference).VisualChildren)[childIndex];
        }

        public static DependencyObject GetParent(DependencyObject reference)
        {
            return ((UIElement)reference).VisualParent;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Keeps its URI only: nothing is downloaded or decoded.
    /// </summary>
    public sealed class BitmapImage : ImageSource
    {
        private Uri uriSource;

        public BitmapImage(Uri uriSource)
        {
            this.uriSource = uriSource;
        }

        public Uri UriSource
        {
            get { return uriSource; }
        }
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }

        public bool AutoReverse { get; set; }

        internal DependencyObject Target { get; set; }

        internal PropertyPath TargetProperty { get; set; }

        internal virtual void Apply()
        {
        }
    }

    public sealed class TimelineCollection : Collection<Timeline>
    {
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? To { get; set; }

        /// <summary>
        /// Sets To on the target through a path such as "(Height)" or
        /// "(UIElement.RenderTransform).(TranslateTransform.X)".
        /// </summary>
        internal override void Apply()
        {
            string[] steps = TargetProperty.Path.Trim('(', ')').Split(new string[] { ").(" }, StringSplitOptions.None);
            object owner = Target;
            for (int i = 0; i < steps.Length; i++)
            {
                PropertyInfo property = owner.GetType().GetProperty(steps[i].Substring(steps[i].LastIndexOf('.') + 1));
                if (i < steps.Length - 1)
                {
                    owner = property.GetValue(owner, null);
                }
                else if (To.HasValue)
                {
                    property.SetValue(owner, To.Value, null);
                }
            }
        }
    }

    /// <summary>
    /// Jumps to the end: once the longest child's duration has passed, each animation's To is set
    /// and Completed is raised, on the UI dispatcher.
    /// </summary>
    public sealed class Storyboard : Timeline
    {
        private TimelineCollection children = new TimelineCollection();

        public TimelineCollection Children
        {
            get { return children; }
        }

        public event EventHandler Completed;

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            timeline.Target = target;
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.TargetProperty = path;
        }

        public void Begin()
        {
            TimeSpan duration = TimeSpan.Zero;
            foreach (Timeline child in children)
            {
                if (child.Duration.TimeSpan > duration)
                {
                    duration = child.Duration.TimeSpan;
                }
            }
            Dispatcher.Current.Enqueue(duration, new Action(End));
        }

        private void End()
        {
            foreach (Timeline child in children)
            {
                child.Apply();
            }
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Ink
{
    /// <summary>
    /// Placeholder: SnowboardShop names this namespace in a using and uses none of its types.
    /// </summary>
    public sealed class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    /// <summary>
    /// Placeholder: SnowboardShop names this namespace in a using and uses none of its types.
    /// </summary>
    public sealed class Inline
    {
    }
}
