// Stand-in of the browser, the Silverlight plug-in and the host page with its history script. It
// creates the application, raises Startup and Loaded, keeps the history (addHistoryPoint, back,
// forward, a typed entry) and calls the registered "Navigator" back; it turns the user's commands
// into input on the page, runs the UI dispatcher until the page is idle and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SnowboardShop;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Browser
{
    public class HostPage : IBrowserHost
    {
        private TextWriter output;
        private Application application;
        private List<string> history = new List<string>();
        private int current = -1;

        public HostPage(TextWriter output)
        {
            this.output = output;
        }

        public FrameworkElement Root
        {
            get { return (FrameworkElement)application.RootVisual; }
        }

        /// <summary>
        /// Loads the plug-in: creates App, raises Startup, then Loaded, and waits until idle.
        /// </summary>
        public void Start()
        {
            HtmlPage.Host = this;
            application = new App();
            Run(new Action(application.Start));
        }

        /// <summary>
        /// The panel of product tiles, in gallery order.
        /// </summary>
        public Panel Gallery
        {
            get { return (Panel)((ScrollViewer)Root.FindName("ContentArea")).Content; }
        }

        public Product Tile(int index)
        {
            return (Product)Gallery.Children[index];
        }

        #region Commands

        public void Command(string line)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            Run(delegate { Do(words); });
        }

        private void Do(string[] words)
        {
            switch (words[0])
            {
                case "click":
                    Click(Find(Root, words[1]));
                    break;
                case "tile":
                    Tile(Number(words[1])).RaiseMouseLeftButtonDown();
                    break;
                case "hover":
                case "leave":
                    ((UIElement)Tile(Number(words[1])).FindName("ThumbImage")).RaiseMouseMove(words[0] == "hover");
                    break;
                case "slide":
                    ((Slider)Find(Root, words[1])).Value = Number(words[2]);
                    break;
                case "select":
                    RadSlider slider = (RadSlider)Find(Root, words[1]);
                    slider.SelectionStart = Number(words[2]);
                    slider.SelectionEnd = Number(words[3]);
                    break;
                case "wheel":
                    UIElement gallery = (UIElement)Root.FindName("ContentArea");
                    gallery.RaiseEvent(new Telerik.Windows.Input.MouseWheelEventArgs(gallery, Number(words[1])));
                    break;
                case "go":
                    AddEntry(words[1]);
                    break;
                case "back":
                case "forward":
                    int entry = current + (words[0] == "back" ? -1 : 1);
                    if (entry >= 0 && entry < history.Count)
                    {
                        current = entry;
                        NavigateCallback(history[current]);
                    }
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        private static int Number(string word)
        {
            return int.Parse(word, CultureInfo.InvariantCulture);
        }

        private static void Click(UIElement element)
        {
            if (element is Button)
            {
                ((Button)element).RaiseClick();
            }
            else if (element is CheckBox)
            {
                CheckBox checkBox = (CheckBox)element;
                checkBox.IsChecked = checkBox.IsChecked != true;
            }
            else
            {
                element.RaiseMouseLeftButtonDown();
            }
        }

        /// <summary>
        /// The element with this name anywhere in the visual tree, templates included.
        /// </summary>
        public static UIElement Find(DependencyObject element, string name)
        {
            if (element is FrameworkElement && ((FrameworkElement)element).Name == name)
            {
                return (UIElement)element;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                UIElement found = Find(VisualTreeHelper.GetChild(element, i), name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void Run(Action work)
        {
            Dispatcher.Current.BeginInvoke(work);
            Dispatcher.Current.RunUntilIdle();
        }

        #endregion

        #region Host page

        public object InvokeScript(string name, object[] args)
        {
            if (name != "addHistoryPoint")
            {
                throw new InvalidOperationException("The host page has no script function " + name);
            }
            output.WriteLine("history: " + args[0] + " (" + args[1] + ")");
            AddEntry((string)args[0]);
            return null;
        }

        /// <summary>
        /// Only prints the address and leaves the page and the plug-in loaded, unlike a browser,
        /// which would leave the page.
        /// </summary>
        public void Navigate(Uri navigateToUri)
        {
            output.WriteLine("navigate: " + navigateToUri);
        }

        /// <summary>
        /// The script is printed, not run, and the result is always null, unlike a browser, which
        /// runs it and returns its value.
        /// </summary>
        public object Eval(string code)
        {
            output.WriteLine("script: " + code);
            return null;
        }

        /// <summary>
        /// Makes the entry the current history point, dropping the forward entries.
        /// </summary>
        private void AddEntry(string entry)
        {
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(entry);
            current++;
            NavigateCallback(entry);
        }

        private void NavigateCallback(string entry)
        {
            object navigator = HtmlPage.ScriptableObjects["Navigator"];
            MethodInfo callback = navigator.GetType().GetMethod("NavigateCallback");
            if (callback.IsDefined(typeof(ScriptableMemberAttribute), false))
            {
                callback.Invoke(navigator, BindingFlags.DoNotWrapExceptions, null, new object[] { entry }, null);
            }
        }

        #endregion

        #region Screen

        public void PrintScreen()
        {
            Print(Root, 0);
        }

        private void Print(DependencyObject element, int depth)
        {
            StringBuilder line = new StringBuilder(new string(' ', depth * 2) + element.GetType().Name);
            FrameworkElement framework = (FrameworkElement)element;
            if (!string.IsNullOrEmpty(framework.Name))
            {
                line.Append(" #" + framework.Name);
            }
            if (framework.Visibility == Visibility.Collapsed)
            {
                output.WriteLine(line + " collapsed");
                return;
            }
            line.Append(" " + framework.ActualWidth + "x" + framework.ActualHeight);
            AppendState(line, element);
            output.WriteLine(line);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Print(VisualTreeHelper.GetChild(element, i), depth + 1);
            }
        }

        private void AppendState(StringBuilder line, DependencyObject element)
        {
            if (element is TextBlock)
            {
                line.Append(" text=\"" + ((TextBlock)element).Text + "\"");
            }
            if (element is ContentControl && ((ContentControl)element).Content is string)
            {
                line.Append(" content=\"" + ((ContentControl)element).Content + "\"");
            }
            if (element is RadTabItem)
            {
                line.Append(" header=\"" + ((RadTabItem)element).Header + "\"");
            }
            if (element is CheckBox)
            {
                line.Append(" checked=" + ((CheckBox)element).IsChecked);
            }
            if (element is RangeBase)
            {
                line.Append(" value=" + ((RangeBase)element).Value);
            }
            if (element is RadSlider)
            {
                line.Append(" selection=" + ((RadSlider)element).SelectionStart + ".." + ((RadSlider)element).SelectionEnd);
            }
            if (element is Selector)
            {
                line.Append(" selected=" + ((Selector)element).SelectedIndex);
            }
            if (element is Image && ((Image)element).Source is BitmapImage)
            {
                line.Append(" source=" + ((BitmapImage)((Image)element).Source).UriSource);
            }
            if (element is ScrollViewer)
            {
                ScrollViewer viewer = (ScrollViewer)element;
                line.Append(" offset=" + viewer.HorizontalOffset + "," + viewer.VerticalOffset + " extent=" + viewer.ExtentWidth + "x" + viewer.ExtentHeight
                    + " scrollbar=" + (viewer.ComputedVerticalScrollBarVisibility == Visibility.Visible ? "vertical" : viewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? "horizontal" : "none"));
            }
            TranslateTransform move = ((UIElement)element).RenderTransform as TranslateTransform;
            if (move != null)
            {
                line.Append(" translate=" + move.X + "," + move.Y);
            }
            if (element is Control && ((Control)element).Template != null)
            {
                foreach (KeyValuePair<object, object> resource in application.Resources)
                {
                    if (resource.Value == ((Control)element).Template)
                    {
                        line.Append(" template=" + resource.Key);
                    }
                }
            }
            if (element is MediaElement)
            {
                line.Append(" media=" + ((MediaElement)element).CurrentState);
            }
        }

        #endregion
    }
}
