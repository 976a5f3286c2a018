/*
 * Runs a product catalogue page. When the control loads, it fetches the product list from a web
 * service, turns each item into a Product element in an animated wrap panel, and also keeps it in
 * an ordered collection. Clicking a product or a first-level button only records a Navigator
 * history point; GoToAddress then reads the Navigator entry and either switches the top-level view
 * or opens a product's details by its collection index. Details mode shrinks the scroll area and
 * slides a price panel in, and ShowAll reverses that. Check boxes and sliders update shared filter
 * fields and recompute each product's visibility once loaded is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Input;
using System.Windows.Browser;

namespace SnowboardShop
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Holds the latest height animation of ContentArea; it is replaced on each switch between
        /// list and details mode.
        /// </summary>
        DoubleAnimation ShowHideAnimation;

        /// <summary>
        /// Minimum price from the single-value price slider; Filter requires every shown product to
        /// be at or above it.
        /// </summary>
        private double selectedPrice = 0;
        /// <summary>
        /// Inclusive price range from the range slider, 0 to 500 until the slider reports a
        /// selection.
        /// </summary>
        double startSelectedPrice = 0;
        double endSelectedPrice = 500;

        /// <summary>
        /// Inclusive category range from the category range slider, 0 to 100 until it reports a
        /// selection.
        /// </summary>
        double startSelectedCategory = 0;
        double endSelectedCategory = 100;

        /// <summary>
        /// Minimum category from the single-value category slider, applied alongside the range.
        /// </summary>
        private double selectedCategory = 0;

        /// <summary>
        /// Duration in milliseconds of the height and slide animations.
        /// </summary>
        private int timeSpeed = 200;

        /// <summary>
        /// Audience flags toggled by the Men, Women and Children check boxes; all start true, so
        /// every audience shows at first.
        /// </summary>
        private bool showMan = true;
        private bool showWoman = true;
        private bool showChild = true;

        /// <summary>
        /// Product whose details are shown; set on click and set again by ShowProduct and
        /// showDetails.
        /// </summary>
        private Product currentProduct;

        /// <summary>
        /// Products in the order the service returned them; an index into this collection is what
        /// navigation addresses carry.
        /// </summary>
        private ObservableCollection<Product> collection;
        private AnimationWrapPanel panel;
        /// <summary>
        /// Becomes true only after the shrink animation finishes, so a second ShowProduct during
        /// the animation still runs the layout switch.
        /// </summary>
        private bool IsDetails;
        /// <summary>
        /// Set once the service result has been turned into products; the filter and slider
        /// handlers return early until then, while collection is still null.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// When true, Filter shows only new models or only promoted ones; false means that box adds
        /// no restriction.
        /// </summary>
        private bool showNew = false;
        private bool showPromo = false;

        public Page()
        {
            InitializeComponent();

            // Navigator is initialized before its Navigate event is subscribed below. A
            // zero-length animation parks the price panel 400 units above its place, so it starts
            // out of view.
            Navigator.Initialize();
            AnimateLocation(pricePanel, new Point(0, -400), 0);

            BackToAll.MouseLeftButtonDown += new MouseButtonEventHandler(BackToAll_MouseLeftButtonDown);
            // The wheel handler is attached through AddHandler with the library's routed
            // MouseWheelEvent rather than through a CLR event.
            ContentArea.AddHandler(Mouse.MouseWheelEvent, new EventHandler<Telerik.Windows.Input.MouseWheelEventArgs>(OnMouseWheel));

            Navigator.Navigate += new EventHandler<EventArgs>(Navigator_Navigate);
        }

        /// <summary>
        /// Resolves the current Navigator entry each time Navigator raises Navigate.
        /// </summary>
        void Navigator_Navigate(object sender, EventArgs e)
        {
            GoToAddress();
        }


        /// <summary>
        /// Splits the entry on slashes. A single segment such as home or products selects the
        /// top-level view, while products/3 opens the product at index 3 of collection without
        /// calling ChangePage. A null entry is ignored, and a second segment that is not an integer
        /// makes Int32.Parse throw.
        /// </summary>
        private void GoToAddress()
        {
            string address = Navigator.Entry;
            if (address == null)
                return;

            List<string> parts = new List<string>(address.Split('/'));
            if (parts.Count == 1)
            {
                
                ChangePage(parts[0]);
            }

            if (parts.Count > 1)
            {
                int productPos = Int32.Parse(parts[1]);
                ShowProduct(productPos);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Scroll the panel when the mouse wheel is rotated (ScrollViewer derived controls only)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnMouseWheel(object sender, Telerik.Windows.Input.MouseWheelEventArgs args)
        {
            //Multiplier applied to the wheel delta
            const int WHEEL_RATIO = 5;

            if (ContentArea.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                // The wheel delta is scaled by five and subtracted, so a delta of 120 moves the
                // view 600 units back; only the upper end is limited to ScrollableHeight here.
                double offset = ContentArea.VerticalOffset - args.Delta * WHEEL_RATIO;
                if (offset > ContentArea.ScrollableHeight)
                {
                    ContentArea.ScrollToVerticalOffset(ContentArea.ScrollableHeight);
                }
                else
                {
                    ContentArea.ScrollToVerticalOffset(offset);
                }
            }
            else
            {
                // When no vertical bar is visible, as in details mode where vertical scrolling is
                // disabled, the wheel scrolls horizontally instead.
                double offset = ContentArea.HorizontalOffset - args.Delta * WHEEL_RATIO;
                if (offset > ContentArea.ScrollableWidth)
                {
                    ContentArea.ScrollToHorizontalOffset(ContentArea.ScrollableWidth);
                }
                else
                {
                    ContentArea.ScrollToHorizontalOffset(offset);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LoadProducts();
        }

        /// <summary>
        /// The service call is asynchronous; products are built in client_GetItemsCompleted.
        /// </summary>
        private void LoadProducts()
        {
            SnowboardShopService.Service1Client client = new SnowboardShopService.Service1Client();
            client.GetItemsAsync();
            client.GetItemsCompleted += new EventHandler<SnowboardShopService.GetItemsCompletedEventArgs>(client_GetItemsCompleted);
        }

        /// <summary>
        /// Builds one Product per service item, wires its click handler, and adds it both to a new
        /// panel and to collection in the same order, so right after loading an index means the
        /// same product in both.
        /// </summary>
        private void client_GetItemsCompleted(object sender, SnowboardShopService.GetItemsCompletedEventArgs e)
        {
            panel = new AnimationWrapPanel();

            collection = new System.Collections.ObjectModel.ObservableCollection<Product>();

            for (int i = 0; i < e.Result.Count; i++)
            {
                Product product = new Product();
                product.MouseLeftButtonDown += new MouseButtonEventHandler(product_MouseLeftButtonDown);
                product.Id = e.Result[i].Id;
                product.ProductName = e.Result[i].Name;
                // Both paths are relative and share a folder: an Image of a.png gives
                // Data/Images/a.png and Data/Images/thumba.png.
                product.ImageSource = "Data/Images/" + e.Result[i].Image;
                product.ThumbSource = "Data/Images/thumb" + e.Result[i].Image;
                product.Description = e.Result[i].Description;
                product.Lenght = e.Result[i].Length;
                product.Size = e.Result[i].Size;
                product.NoseWidth = e.Result[i].Nosewidth;
                product.WaistWidth = e.Result[i].WaistWidth;
                product.TaleWidth = e.Result[i].TailWidth;
                product.Stance = e.Result[i].Stance;
                product.Price = e.Result[i].Price;
                product.NewModel = e.Result[i].NewModel;
                product.Promotion = e.Result[i].Promotion;
                product.Category = e.Result[i].Category;
                // The Target text is matched to the enum case-insensitively, so man and Man both
                // give Target.Man; an unknown name makes Enum.Parse throw ArgumentException.
                product.Target = (Target)Enum.Parse(typeof(Target), e.Result[i].Target, true); 

                panel.Children.Add(product);
                collection.Add(product);
            }

            // The panel replaces whatever ContentArea held. loaded is set only after every product
            // exists, which unblocks the filters.
            ContentArea.Content = panel;
            loaded = true;
        }

        private void BackToAll_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowAll();
        }

        /// <summary>
        /// The click only records a history point named products/index; ShowProduct opens the
        /// details once GoToAddress receives that address.
        /// </summary>
        private void product_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            currentProduct = sender as Product;
            int productPos = collection.IndexOf(currentProduct);
            Navigator.AddHistoryPoint("products" + "/" + productPos, currentProduct.ProductName);
        }

        /// <summary>
        /// Always swaps in the detail image and the price panel's product; the switch to details
        /// layout runs only when the page is not already in details mode.
        /// </summary>
        private void ShowProduct(int ProductPos)
        {
            currentProduct = collection[ProductPos];
            showDetails(currentProduct);

            if (!IsDetails)
            {
                // The scroll offset is the sum of ActualWidth of every panel child before the
                // product, so three 150-wide items before it give 450, which scrolls the list to
                // that product.
                int productPosition = panel.Children.IndexOf(currentProduct);
                double offset = 0;
                for (int i = 0; i < productPosition; i++)
                {
                    FrameworkElement child = panel.Children[i] as FrameworkElement;
                    offset += child.ActualWidth;
                }
                // Details mode scrolls sideways: the horizontal bar is enabled and vertical
                // scrolling disabled before the offset is applied.
                ContentArea.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                ContentArea.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

                ContentArea.ScrollToHorizontalOffset(offset);


                // ContentArea's height shrinks to 134 over timeSpeed milliseconds; the details are
                // revealed only in the Completed handler.
                ShowHideAnimation = new DoubleAnimation();
                ShowHideAnimation.To = 134;
                ShowHideAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(timeSpeed));

                Storyboard ShowHideStoryboard = new Storyboard();
                ShowHideStoryboard.Children.Add(ShowHideAnimation);

                Storyboard.SetTarget(ShowHideAnimation, ContentArea);
                Storyboard.SetTargetProperty(ShowHideAnimation, new PropertyPath("(Height)"));

                ShowHideStoryboard.Completed += new EventHandler(ShowHideStoryboard_Completed);
                ShowHideStoryboard.Begin();

            }
        }

        /// <summary>
        /// Runs after the shrink. It marks details mode, shows the back link, image and price
        /// panel, then slides the price panel from its parked position down to y -10.
        /// </summary>
        void ShowHideStoryboard_Completed(object sender, EventArgs e)
        {
            IsDetails = true;
            BackToAll.Visibility = Visibility.Visible;
            ProductDetails.Visibility = Visibility.Visible;
            pricePanel.Visibility = Visibility.Visible;

            AnimateLocation(pricePanel, new Point(0, -10), timeSpeed);
        }

        /// <summary>
        /// Loads the detail image from the product's relative ImageSource at natural size and
        /// replaces any earlier image; the price panel then receives the same product.
        /// </summary>
        private void showDetails(Product product)
        {
            currentProduct = product;

            Image image = new Image();
            image.Source = new BitmapImage(new Uri(product.ImageSource, UriKind.Relative));
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Stretch = Stretch.None;

            ProductDetails.Children.Clear();
            ProductDetails.Children.Add(image);

            pricePanel.ProductElement = currentProduct;
        }

        /// <summary>
        /// Reverses ShowProduct: vertical scrolling returns, the height grows to 468, the details
        /// are hidden and the price panel slides back to y -400. IsDetails is cleared at once,
        /// unlike the delayed set when opening.
        /// </summary>
        private void ShowAll()
        {
            IsDetails = false;

            ContentArea.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            ContentArea.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            ShowHideAnimation = SetupDoubleAnimation(468, timeSpeed);

            Storyboard ShowHideStoryboard = new Storyboard();
            ShowHideStoryboard.Children.Add(ShowHideAnimation);

            Storyboard.SetTarget(ShowHideAnimation, ContentArea);
            Storyboard.SetTargetProperty(ShowHideAnimation, new PropertyPath("(Height)"));

            ShowHideStoryboard.Begin();

            BackToAll.Visibility = Visibility.Collapsed;
            ProductDetails.Visibility = Visibility.Collapsed;

            AnimateLocation(pricePanel, new Point(0, -400), timeSpeed);
        }


        #endregion

        #region Animations

        /// <summary>
        /// Moves an element by animating a TranslateTransform; if the RenderTransform is missing or
        /// of another type, a zeroed TranslateTransform replaces it. A time of 0 jumps straight to
        /// the location, as the constructor uses.
        /// </summary>
        private void AnimateLocation(UIElement element, Point location, int time)
        {
            TranslateTransform moveTransform = element.RenderTransform as TranslateTransform;
            if (null == moveTransform)
            {
                moveTransform = new TranslateTransform();
                moveTransform.X = 0;
                moveTransform.Y = 0;
                element.RenderTransform = moveTransform;
            }

            // Create Storyboard
            Storyboard storyboard = new Storyboard();

            // Create the Animations
            DoubleAnimation positionXAnimation = SetupDoubleAnimation(location.X, time);
            DoubleAnimation positionYAnimation = SetupDoubleAnimation(location.Y, time);

            // Add Animations to the Storyboard
            storyboard.Children.Add(positionXAnimation);
            storyboard.Children.Add(positionYAnimation);

            // Set the target and target property of each animation
            Storyboard.SetTarget(positionXAnimation, element);
            // The property path goes through RenderTransform, so it depends on the
            // TranslateTransform installed above.
            Storyboard.SetTargetProperty(positionXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));

            Storyboard.SetTarget(positionYAnimation, element);
            Storyboard.SetTargetProperty(positionYAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.Y)"));

            // Begin the storyboard
            storyboard.Begin();
        }

        /// <summary>
        /// No From value is set, so each animation starts from the property's current value, and
        /// repeated calls continue from wherever the last one stopped.
        /// </summary>
        private DoubleAnimation SetupDoubleAnimation(double To, int time)
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.To = To;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(time));
            animation.AutoReverse = false;

            return animation;
        }


        #endregion

        #region Filter

        /// <summary>
        /// The sender's Name selects the flag; any name other than Men, Women, Children or New sets
        /// the promotion flag. Details mode is left first so the filtered list is visible.
        /// </summary>
        private void Target_Checked(object sender, RoutedEventArgs e)
        {
            string name = (sender as FrameworkElement).Name;
            if (IsDetails)
            {
                ShowAll();
            }

            if (name == "Men")
            {
                showMan = true;
            }
            else if (name == "Women")
            {
                showWoman = true;
            }
            else if (name == "Children")
            {
                showChild = true;
            }
            else if(name == "New")
            {
                showNew = true;
            }
            else
            {
                showPromo = true;
            }
            Filter();
        }

        /// <summary>
        /// Mirrors Target_Checked but clears the matching flag, with the same fallback to the
        /// promotion flag.
        /// </summary>
        private void Target_Unchecked(object sender, RoutedEventArgs e)
        {
            string name = (sender as FrameworkElement).Name;
            if (IsDetails)
            {
                ShowAll();
            }

            if (name == "Men")
            {
                showMan = false;
            }
            else if (name == "Women")
            {
                showWoman = false;
            }
            else if (name == "Children")
            {
                showChild = false;
            }
            else if (name == "New")
            {
                showNew = false;
            }
            else
            {
                showPromo = false;
            }
            Filter();
        }

        private void Filter()
        {
            // Check box and slider handlers can run before the catalogue has arrived and set loaded.
            if (!loaded)
                return;

            // A product stays visible only if it passes every active test: new model when New is
            // checked, promotion when that box is checked, its audience flag, both single-value
            // minimums and both inclusive ranges. For example, a Woman board priced 300 in
            // category 40 is shown when showWoman is true, no New or promotion filter is set, both
            // minimums are 0 and the ranges are the defaults; clearing Women hides it.
            foreach (Product child in collection)
            {
                bool result = true;
                if (showNew)
                {
                    result = result && child.NewModel;
                    result = result && (child.Price >= selectedPrice && child.Category >= selectedCategory);
                }

                if (showPromo)
                {
                    result = result && child.Promotion;
                    result = result && (child.Price >= selectedPrice && child.Category >= selectedCategory);
                }

                // A Target outside these three cases skips the audience check but still faces the
                // range test below.
                switch (child.Target)
                {
                    case Target.Man:
                        result = result && showMan;
                        result = result && (child.Price >= selectedPrice && child.Category >= selectedCategory);

                        break;
                    case Target.Woman:
                        result = result && showWoman;
                        result = result && (child.Price >= selectedPrice && child.Category >= selectedCategory);

                        break;
                    case Target.Child:
                        result = result && showChild;
                        result = result && (child.Price >= selectedPrice && child.Category >= selectedCategory);

                        break;
                }

                // Both ranges are inclusive. With the default price range 0 to 500, a board priced
                // exactly 500 is shown, and so is a board priced 0.
                result = result && (child.Price >= startSelectedPrice && child.Price <= endSelectedPrice && child.Category >= startSelectedCategory && child.Category <= endSelectedCategory);


                if(result)
                {
                    child.Visibility = Visibility.Visible;
                }
                else
                {
                    child.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Stores the new minimum price and hides each product below it. For products at or above
        /// it whose category exceeds selectedCategory, the full Filter pass is run, which
        /// recomputes every product.
        /// </summary>
        private void Price_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!loaded)
            {
                return;
            }

            if (IsDetails)
            {
                ShowAll();
            }

            selectedPrice = e.NewValue;
            foreach (Product aProduct in collection)
            {
                if (aProduct.Price < selectedPrice)
                {
                    aProduct.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (aProduct.Category > selectedCategory)
                    {
                        Filter();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Price_ValueChanged with the roles swapped: products below
        /// the new minimum category are hidden, and a product above selectedPrice triggers a full
        /// Filter pass.
        /// </summary>
        private void Category_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!loaded)
                return;

            if (IsDetails)
            {
                ShowAll();
            }
            selectedCategory = e.NewValue;
            foreach (Product child in collection)
            {
                if (child.Category < selectedCategory)
                {
                    child.Visibility = Visibility.Collapsed;
                }
                else if (child.Price > selectedPrice)
                {
                    Filter();
                }
            }
        }


        #endregion

        #region Buying

        /// <summary>
        /// Switches the filter tab control to its third tab, index 2.
        /// </summary>
        private void ButtonBasket_Click(object sender, RoutedEventArgs e)
        {
            FilterTabControl.SelectedIndex = 2;
        }

        #endregion

        #region FirstLevel

        /// <summary>
        /// Both first-level buttons only record history points; the actual switch is done by
        /// ChangePage, called from GoToAddress.
        /// </summary>
        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            Navigator.AddHistoryPoint("home", "Home");
        }

        private void ProductButton_Click(object sender, RoutedEventArgs e)
        {
            Navigator.AddHistoryPoint("products", "Products");
        }

        /// <summary>
        /// The name products shows cube face 3, pauses the video, highlights the second first-level
        /// button and shows the basket and second-level buttons. Any other name, such as home,
        /// shows face 2, plays the video and hides those controls.
        /// </summary>
        private void ChangePage(string Name)
        {

            if (Name == "products")
            {
                RadCube1.SelectedIndex = 3; 
                Video.Pause();
                ChangeButtonTemplate(1);

                ViewBasket.Visibility = Visibility.Visible;
                PanelButtonsSecondLevel.Visibility = Visibility.Visible;
            }
            else
            {
                RadCube1.SelectedIndex = 2;
                Video.Play();
                ChangeButtonTemplate(0);

                ViewBasket.Visibility = Visibility.Collapsed;
                PanelButtonsSecondLevel.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Templates
        /// <summary>
        /// Gives the child at isActiveChild the FirstLevelSelected template from application
        /// resources and gives all others FirstLevel; an index outside the children leaves none
        /// selected.
        /// </summary>
        private void ChangeButtonTemplate(int isActiveChild)
        {
            for (int i = 0; i < PanelButtonsFirstLevel.Children.Count; i++)
            {
                if (isActiveChild == i)
                {
                    (PanelButtonsFirstLevel.Children[i] as Button).Template = Application.Current.Resources["FirstLevelSelected"] as ControlTemplate;
                }
                else
                {
                    (PanelButtonsFirstLevel.Children[i] as Button).Template = Application.Current.Resources["FirstLevel"] as ControlTemplate;
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens an external page in the hosting browser window through the HTML bridge.
        /// </summary>
        private void Poweredby_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HtmlPage.Window.Navigate(new Uri("http://www.telerik.com/products/silverlight/overview.aspx"));
        }

        /// <summary>
        /// Rounds both ends to whole numbers before joining them, so 49.6 and 250.2 display as 50 x
        /// 250; a null text block is skipped.
        /// </summary>
        private void UpdateTextBlock(TextBlock textBlock, double selectionStart, double selectionEnd)
        {
            if (textBlock != null)
            {
                textBlock.Text = Math.Round(selectionStart, 0).ToString() + " x " + Math.Round(selectionEnd, 0).ToString();
            }
        }

        /// <summary>
        /// Stores the category range from the slider and hides products outside it; for the others
        /// it runs Filter, which also applies the price range.
        /// </summary>
        private void RadCategorySlider_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!loaded)
                return;

            if (IsDetails)
            {
                ShowAll();
            }
            startSelectedCategory = RadCategorySlider.SelectionStart;
            endSelectedCategory = RadCategorySlider.SelectionEnd;

            foreach (Product child in collection)
            {
                // The slider bounds are inclusive here, as in the later Filter pass.
                if (startSelectedCategory > child.Category || child.Category > endSelectedCategory)
                {
                    child.Visibility = Visibility.Collapsed;
                }
                else if (startSelectedPrice < child.Price || child.Price < endSelectedPrice)
                {
                    Filter();
                }
            }
        }

        private void RadPriceSlider_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The label is refreshed before the loaded check, so it follows the slider even before
            // the products arrive.
            if (sender == RadPriceSlider)
            {
                UpdateTextBlock(RadPriceSliderValue, RadPriceSlider.SelectionStart, RadPriceSlider.SelectionEnd);
            }

            if (!loaded)
                return;

            if (IsDetails)
            {
                ShowAll();
            }
            // Stores the inclusive price range and hides products outside it, then runs Filter for
            // the rest so every other test still applies.
            startSelectedPrice = RadPriceSlider.SelectionStart;
            endSelectedPrice = RadPriceSlider.SelectionEnd;

            foreach (Product child in collection)
            {
                if (startSelectedPrice > child.Price || child.Price > endSelectedPrice)
                {
                    child.Visibility = Visibility.Collapsed;
                }
                else if (startSelectedCategory < child.Category || child.Category < endSelectedCategory)
                {
                    Filter();
                }
            }
        }
    }
}
