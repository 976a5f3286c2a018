// Stand-in of the RadControls for Silverlight members that SnowboardShop calls, written from its
// callers: routed events with their AddHandler/RemoveHandler/RaiseEvent extensions, the mouse wheel
// event, and the cube, tab control, slider and numeric up-down.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Telerik.Windows
{
    public enum RoutingStrategy
    {
        Tunnel, Bubble, Direct
    }

    public sealed class RoutedEvent
    {
        internal RoutingStrategy RoutingStrategy;
    }

    public static class EventManager
    {
        public static RoutedEvent RegisterRoutedEvent(string name, RoutingStrategy routingStrategy, Type handlerType, Type ownerType)
        {
            RoutedEvent routedEvent = new RoutedEvent();
            routedEvent.RoutingStrategy = routingStrategy;
            return routedEvent;
        }
    }

    public class PropertyMetadata : System.Windows.PropertyMetadata
    {
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) : base(propertyChangedCallback)
        {
        }
    }

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        private RoutedEvent routedEvent;
        private object source;

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
        {
            this.routedEvent = routedEvent;
            this.source = source;
        }

        public RoutedEvent RoutedEvent
        {
            get { return routedEvent; }
        }

        public object Source
        {
            get { return source; }
        }
    }

    /// <summary>
    /// Handlers of routed events, kept per element. A bubbling event goes from the element up all
    /// its parents.
    /// </summary>
    public static class RoutedEventExtensions
    {
        private static readonly ConditionalWeakTable<UIElement, Dictionary<RoutedEvent, List<Delegate>>> handlers = new ConditionalWeakTable<UIElement, Dictionary<RoutedEvent, List<Delegate>>>();

        public static void AddHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler)
        {
            Dictionary<RoutedEvent, List<Delegate>> table = handlers.GetOrCreateValue(element);
            if (!table.ContainsKey(routedEvent))
            {
                table[routedEvent] = new List<Delegate>();
            }
            table[routedEvent].Add(handler);
        }

        public static void RemoveHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler)
        {
            Dictionary<RoutedEvent, List<Delegate>> table = handlers.GetOrCreateValue(element);
            if (table.ContainsKey(routedEvent))
            {
                table[routedEvent].Remove(handler);
            }
        }

        public static void RaiseEvent(this UIElement element, RadRoutedEventArgs args)
        {
            // The stub raises routed events by itself and has no browser input, so MouseWheel only
            // arrives through this method with MouseWheelEventArgs.
            for (UIElement target = element; target != null; target = VisualTreeHelper.GetParent(target) as UIElement)
            {
                Dictionary<RoutedEvent, List<Delegate>> table = handlers.GetOrCreateValue(target);
                if (table.ContainsKey(args.RoutedEvent))
                {
                    foreach (Delegate handler in table[args.RoutedEvent].ToArray())
                    {
                        handler.Method.Invoke(handler.Target, BindingFlags.DoNotWrapExceptions, null, new object[] { target, args }, null);
                    }
                }
                // Only Bubble climbs the parents. In this stub a Tunnel event stops at the element
                // like Direct, whereas Telerik tunnels from the root down to the source.
                if (args.RoutedEvent.RoutingStrategy != RoutingStrategy.Bubble)
                {
                    break;
                }
            }
        }
    }
}

namespace Telerik.Windows.Input
{
    public static class Mouse
    {
        public static readonly RoutedEvent MouseWheelEvent = EventManager.RegisterRoutedEvent("MouseWheel", RoutingStrategy.Bubble, typeof(EventHandler<MouseWheelEventArgs>), typeof(Mouse));
    }

    public class MouseWheelEventArgs : RadRoutedEventArgs
    {
        private int delta;

        public MouseWheelEventArgs(object source, int delta) : base(Mouse.MouseWheelEvent, source)
        {
            this.delta = delta;
        }

        public int Delta
        {
            get { return delta; }
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadTabControl : Selector
    {
    }

    public class RadTabItem : System.Windows.Controls.ContentControl
    {
        public object Header { get; set; }
    }

    public class RadSlider : RangeBase
    {
        private double selectionStart;
        private double selectionEnd;

        public event RoutedPropertyChangedEventHandler<double> SelectionChanged;

        public double SelectionStart
        {
            get { return selectionStart; }
            set { OnSelectionChanged(ref selectionStart, value); }
        }

        public double SelectionEnd
        {
            get { return selectionEnd; }
            set { OnSelectionChanged(ref selectionEnd, value); }
        }

        private void OnSelectionChanged(ref double end, double value)
        {
            double oldValue = end;
            end = value;
            if (oldValue != value && SelectionChanged != null)
            {
                SelectionChanged(this, new RoutedPropertyChangedEventArgs<double>(oldValue, value));
            }
        }
    }

    public class RadNumericUpDown : RangeBase
    {
        private NumberFormatInfo numberFormatInfo = new NumberFormatInfo();

        public NumberFormatInfo NumberFormatInfo
        {
            get { return numberFormatInfo; }
        }
    }
}

namespace Telerik.Windows.Controls.Navigation
{
    public class RadCube : Selector
    {
    }
}
