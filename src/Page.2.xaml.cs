/*
 * Drives the shop page. On load it reads every product element from the embedded Products.xml into
 * Product controls, and places each one both in a wrap panel shown in the ContentArea scroller and
 * in a collection that filtering walks. Clicking a product shrinks the scroller to a horizontal
 * strip, then reveals the product's large image and slides the price panel in; ShowAll reverses
 * this. Filter checkboxes and the category slider update shared flags and thresholds, leave
 * details view first, and recompute each product's Visibility. Filtering can only run once the
 * loaded flag is set, since the collection exists only after LoadProducts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Xml;
using System.IO;
using System.Reflection;
using Telerik.Windows;
using Telerik.Windows.Input;
using Telerik.Windows.Controls;

namespace SnowboardShop
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Lower bounds for filtering: a product is shown only if its Price and Category are at or
        /// above these. selectedCategory follows the category slider, and both start at 0, so at
        /// first nothing is excluded by them.
        /// </summary>
        double selectedPrice = 0;
        double selectedCategory = 0;
        /// <summary>
        /// Duration in milliseconds of every height and slide animation on this page.
        /// </summary>
        int timeSpeed = 200;

        /// <summary>
        /// Holds the most recent height animation of ContentArea; each transition creates a new
        /// one.
        /// </summary>
        DoubleAnimation ShowHideAnimation;
        
        Product currentProduct;
        /// <summary>
        /// collection and panel hold the same Product instances: panel lays them out, while
        /// collection is what Filter and the category handler iterate.
        /// </summary>
        ObservableCollection<Product> collection;
        AnimationWrapPanel panel;

        /// <summary>
        /// IsDetails becomes true only when the shrink animation completes, and false as soon as
        /// ShowAll starts; the filter handlers use it to return to the full list first. loaded
        /// stays false until UserControl_Loaded, guarding code that needs collection.
        /// </summary>
        bool IsDetails;
        bool loaded;

        /// <summary>
        /// Target-group flags start checked and the New and Promotion flags start unchecked, so by
        /// default no flag restriction applies.
        /// </summary>
        bool showMan = true;
        bool showWoman = true;
        bool showChild = true;
        bool showNew;
        bool showPromo;

        public Page()
        {
            // Required to initialize variables
            InitializeComponent();
            // A duration of 0 moves the price panel 400 pixels up at once, keeping it out of view
            // until a product is opened.
            AnimateLocation(pricePanel, new Point(0, -400), 0);

            // Events
            BackToAll.MouseLeftButtonDown += new MouseButtonEventHandler(BackToAll_MouseLeftButtonDown);
            // The Telerik mouse wheel event is attached to the scroller so OnMouseWheel can move
            // it in whichever direction is active.
            ContentArea.AddHandler(Telerik.Windows.Input.Mouse.MouseWheelEvent, new EventHandler<Telerik.Windows.Input.MouseWheelEventArgs>(OnMouseWheel));
        }

        /// <summary>
        /// Scrolls by five times the wheel delta. In the list view the vertical scrollbar is
        /// visible and the offset moves vertically; otherwise, in the details strip, it moves
        /// horizontally. For example, a delta of 120 at offset 1000 gives 1000 - 600 = 400, and a
        /// target past the end is clamped to ScrollableHeight or ScrollableWidth.
        /// </summary>
        private void OnMouseWheel(object sender, Telerik.Windows.Input.MouseWheelEventArgs args)
        {
            int speed = 5;

            if (ContentArea.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                double position = ContentArea.VerticalOffset - args.Delta * speed;

                if (position > ContentArea.ScrollableHeight)
                {
                    ContentArea.ScrollToVerticalOffset(ContentArea.ScrollableHeight);
                }
                else
                {
                    ContentArea.ScrollToVerticalOffset(position);
                }
            }
            else
            {
                double position = ContentArea.HorizontalOffset - args.Delta * speed;

                if (position > ContentArea.ScrollableWidth)
                {
                    ContentArea.ScrollToHorizontalOffset(ContentArea.ScrollableWidth);
                }
                else
                {
                    ContentArea.ScrollToHorizontalOffset(position);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before loading so that later filter and slider events are no longer ignored.
            loaded = true;

            LoadProducts();
        }
        
        /// <summary>
        /// Builds one Product per product element. ReadToFollowing only moves forward, so the child
        /// elements must appear in exactly this order inside every product; if one is missing, the
        /// reader skips ahead into the next product's elements.
        /// </summary>
        private void LoadProducts()
        {
            panel = new AnimationWrapPanel();

            collection = new ObservableCollection<Product>();
            Assembly assembly = this.GetType().Assembly;
            using (Stream stream = assembly.GetManifestResourceStream("SnowboardShop.Products.xml"))
            using (XmlReader reader = XmlReader.Create(stream))
            while (reader.Read())
            {
                // Each outer Read advances one node, and this call then jumps to the next product
                // start tag; once none remain it returns false, and the loop ends when Read
                // reaches the end.
                if (reader.ReadToFollowing("product"))
                {
                    Product newElement = new Product();
                    
                    // Every product gets the same click handler, which opens its details.
                    newElement.MouseLeftButtonDown += new MouseButtonEventHandler(product_MouseLeftButtonDown);

                    newElement.ProductName = reader.GetAttribute("name");

                    reader.ReadToFollowing("image");
                    newElement.ImageSource = reader.ReadElementContentAsString();

                    reader.ReadToFollowing("thumb");
                    newElement.ThumbSource = reader.ReadElementContentAsString();

                    reader.ReadToFollowing("description");
                    newElement.Description = reader.ReadElementContentAsString();

                    reader.ReadToFollowing("length");
                    newElement.Lenght = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("size");
                    newElement.Size = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("nosewidth");
                    newElement.NoseWidth = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("waistwidth");
                    newElement.WaistWidth = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("tailwidth");
                    newElement.TaleWidth = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("stance");
                    newElement.Stance = reader.ReadElementContentAsDouble();

                    reader.ReadToFollowing("price");
                    // Price and, below, category are read as integers, so their XML values must be
                    // whole numbers.
                    newElement.Price = reader.ReadElementContentAsInt();

                    reader.ReadToFollowing("newmodel");
                    newElement.NewModel = reader.ReadElementContentAsBoolean();

                    reader.ReadToFollowing("promotion");
                    newElement.Promotion = reader.ReadElementContentAsBoolean();

                    reader.ReadToFollowing("category");
                    newElement.Category = reader.ReadElementContentAsInt();

                    reader.ReadToFollowing("target");
                    // The target text is matched to a Target member ignoring case, so "man" and
                    // "Man" both give Target.Man; an unknown name makes Enum.Parse throw.
                    newElement.Target = (Target) Enum.Parse(typeof(Target), reader.ReadElementContentAsString(), true);

                    // The same instance goes to the visual panel and to the filtering collection.
                    panel.Children.Add(newElement);
                    collection.Add(newElement);
                }

                // Assigned on every pass of the loop; the panel is the same object each time.
                ContentArea.Content = panel;
            }
        }

        void BackToAll_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowAll();
        }

        /// <summary>
        /// Shows the clicked product's details at once. If the page is still in list view, it also
        /// scrolls and shrinks the scroller, and the rest of the switch happens in
        /// ShowHideStoryboard_Completed.
        /// </summary>
        void product_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            currentProduct = sender as Product;
            showDetails(currentProduct);

            if (!IsDetails)
            {
                // The horizontal offset is the summed ActualWidth of all panel children before the
                // clicked one, which puts the clicked product at the strip's left edge. For
                // example, with three earlier products each 150 wide, point is 450. Collapsed
                // products have ActualWidth 0 and add nothing.
                int count = panel.Children.IndexOf(currentProduct);
                double point = 0;

                for (int i = 0; i < count; i++)
                {
                    FrameworkElement element = panel.Children[i] as FrameworkElement;
                    point += element.ActualWidth;
                }

                // Switches the scroller to a single horizontal strip, which is the mode
                // OnMouseWheel detects when the vertical bar is not visible.
                ContentArea.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                ContentArea.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                ContentArea.ScrollToHorizontalOffset(point);

                ShowHideAnimation = new DoubleAnimation();
                // Shrinks ContentArea to 134 pixels high over timeSpeed milliseconds; ShowAll
                // restores it to 468.
                ShowHideAnimation.To = 134;
                ShowHideAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(timeSpeed));

                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(ShowHideAnimation);

                Storyboard.SetTarget(ShowHideAnimation, ContentArea);
                Storyboard.SetTargetProperty(ShowHideAnimation, new PropertyPath("(Height)"));

                // IsDetails and the detail panels wait for this event, so they appear only after
                // the strip has shrunk.
                storyboard.Completed += new EventHandler(ShowHideStoryboard_Completed);
                storyboard.Begin();
            }
        }

        private void ShowHideStoryboard_Completed(object sender, EventArgs e)
        {
            IsDetails = true;

            BackToAll.Visibility = Visibility.Visible;
            ProductDetails.Visibility = Visibility.Visible;
            pricePanel.Visibility = Visibility.Visible;

            // Slides the price panel from its hidden offset of -400 down to -10.
            AnimateLocation(pricePanel, new Point(0, -10), timeSpeed);
        }

        /// <summary>
        /// Replaces whatever image the detail area held with the product's full image at natural
        /// size, and hands the product to pricePanel.
        /// </summary>
        private void showDetails(Product product)
        {
            currentProduct = product;

            Image image = new Image();
            // ImageSource is taken as a URI relative to the application.
            image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(product.ImageSource, UriKind.Relative));
            image.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            image.Stretch = System.Windows.Media.Stretch.None;

            ProductDetails.Children.Clear();
            ProductDetails.Children.Add(image);

            pricePanel.ProductElement = currentProduct;
        }

        /// <summary>
        /// Returns to the list view. IsDetails is cleared at once, the scroller goes back to
        /// vertical scrolling and grows to 468, the detail parts collapse right away, and the price
        /// panel slides back up out of view. pricePanel itself is only moved, not collapsed.
        /// </summary>
        void ShowAll()
        {
            IsDetails = false;

            ContentArea.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            ContentArea.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            ShowHideAnimation = SetupDoubleAnimation(468, timeSpeed);

            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(ShowHideAnimation);

            Storyboard.SetTarget(ShowHideAnimation, ContentArea);
            Storyboard.SetTargetProperty(ShowHideAnimation, new PropertyPath("(Height)"));
            storyboard.Begin();

            BackToAll.Visibility = Visibility.Collapsed;
            ProductDetails.Visibility = Visibility.Collapsed;

            AnimateLocation(pricePanel, new Point(0, -400), timeSpeed);
        }

        #region Animations
        /// <summary>
        /// Moves an element by animating its TranslateTransform to the given offset over time
        /// milliseconds. If the element has no render transform or a different kind, a fresh
        /// TranslateTransform at 0,0 replaces it so that the property paths below resolve.
        /// </summary>
        private void AnimateLocation(UIElement element, Point location, int time)
        {
            TranslateTransform trans = element.RenderTransform as TranslateTransform;
            if (trans == null)
            {
                trans = new TranslateTransform();
                trans.X = 0;
                trans.Y = 0;

                element.RenderTransform = trans;
            }

            Storyboard storyBoard = new Storyboard();

            DoubleAnimation animToX = SetupDoubleAnimation(location.X, time);
            DoubleAnimation animToY = SetupDoubleAnimation(location.Y, time);

            storyBoard.Children.Add(animToX);
            storyBoard.Children.Add(animToY);

            Storyboard.SetTarget(animToX, element);
            Storyboard.SetTargetProperty(animToX, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));

            Storyboard.SetTarget(animToY, element);
            Storyboard.SetTargetProperty(animToY, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.Y)"));

            storyBoard.Begin();
        }

        /// <summary>
        /// No From value is set, so each animation starts from the property's current value. This
        /// lets a later animation take over from wherever an earlier one stopped.
        /// </summary>
        private DoubleAnimation SetupDoubleAnimation(double To, int time)
        {
            DoubleAnimation doubleAnimation = new DoubleAnimation();

            doubleAnimation.To = To;
            doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(time));
            doubleAnimation.AutoReverse = false;

            return doubleAnimation;
        }
        #endregion

        #region Filter

        /// <summary>
        /// Shared by all filter checkboxes: the sender's Name picks the flag, and any name other
        /// than Men, Women, Children or New sets showPromo.
        /// </summary>
        private void Target_Checked(object sender, RoutedEventArgs e)
        {
            // Leaves details view first so the filtered list is shown at full height.
            if (IsDetails)
            {
                ShowAll();
            }
            
            string name = (sender as FrameworkElement).Name;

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
            else if (name == "New")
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
        /// Mirror of Target_Checked, clearing the flag named by the sender.
        /// </summary>
        private void Target_Unchecked(object sender, RoutedEventArgs e)
        {

            if (IsDetails)
            {
                ShowAll();
            }

            string name = (sender as FrameworkElement).Name;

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

        /// <summary>
        /// A product shows only when its target group is checked and both its price and its
        /// category are at or above the slider values. Checking New or Promotion also requires
        /// that flag, and checking both requires both. At a price limit of 300, a product costing
        /// exactly 300 is shown. A Target outside the three cases leaves showEntry as the New and
        /// Promotion tests set it.
        /// </summary>
        private void Filter()
        {
            // Returns until UserControl_Loaded has built collection, which is null before that.
            if (!loaded)
            {
                return;
            }

            foreach (Product aProduct in collection)
            {
                bool showEntry = true;

                if (showNew)
                {                    
                    showEntry = showEntry && aProduct.NewModel && aProduct.Price >= selectedPrice && aProduct.Category >= selectedCategory;
                }
                if (showPromo)
                {
                    showEntry = showEntry && aProduct.Promotion && aProduct.Price >= selectedPrice && aProduct.Category >= selectedCategory;
                }
    
                switch (aProduct.Target)
                {
                    case Target.Man:
                        showEntry = showEntry && showMan && aProduct.Price >= selectedPrice && aProduct.Category >= selectedCategory;
                        break;
                    case Target.Woman:
                        showEntry = showEntry && showWoman && aProduct.Price >= selectedPrice && aProduct.Category >= selectedCategory;
                        break;
                    case Target.Child:
                        showEntry = showEntry && showChild && aProduct.Price >= selectedPrice && aProduct.Category >= selectedCategory;
                        break;
                }

                if (showEntry)
                {
                    aProduct.Visibility = Visibility.Visible;
                }
                else
                {
                    aProduct.Visibility = Visibility.Collapsed;
                }
            }

        }

        /// <summary>
        /// Records the new category threshold and hides every product below it. For each product
        /// that passes and costs more than selectedPrice, it runs Filter, which re-evaluates the
        /// whole collection. Products hidden by an earlier, higher threshold become visible again
        /// only through those Filter runs, so if no remaining product costs more than selectedPrice
        /// they stay collapsed.
        /// </summary>
        private void Category_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Ignored until loaded, because collection is null before then.
            if (!loaded)
            {
                return;
            }

            if (IsDetails)
            {
                ShowAll();
            }

            selectedCategory = e.NewValue;
            foreach (Product aProduct in collection)
            {
                if (aProduct.Category < selectedCategory)
                {
                    aProduct.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (aProduct.Price > selectedPrice)
                    {
                        Filter();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Switches the filter tab control to its third tab, at index 2.
        /// </summary>
        private void ButtonBasket_Click(object sender, RoutedEventArgs e)
        {
            FilterTabControl.SelectedIndex = 2;
        }

        #region Upper Box Events
        /// <summary>
        /// Turns the cube to side 2, plays the video, marks the first top-level button as selected,
        /// and hides the basket and second-level buttons. ProductButton_Click does the reverse with
        /// side 3 and button index 1.
        /// </summary>
        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            RadCube1.SelectedSideIndex = 2;

            Video.Play();

            ChangeButtonTemplate(0);

            // Hide basket
            ViewBasket.Visibility = Visibility.Collapsed;
            PanelButtonsSecondLevel.Visibility = Visibility.Collapsed;
            
        }

        private void ProductButton_Click(object sender, RoutedEventArgs e)
        {
            RadCube1.SelectedSideIndex = 3;

            Video.Pause();

            ChangeButtonTemplate(1);

            // Show basket
            ViewBasket.Visibility = Visibility.Visible;
            PanelButtonsSecondLevel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Gives the button at index isActiveChild the FirstLevelSelected template from the
        /// application resources, and every other child the FirstLevel template. Every child of
        /// PanelButtonsFirstLevel must be a Button.
        /// </summary>
        private void ChangeButtonTemplate(int isActiveChild)
        {
            for (int i = 0; i < PanelButtonsFirstLevel.Children.Count; i++)
            {
                if (isActiveChild == i)
                {
                    (PanelButtonsFirstLevel.Children[i] as Button).Template = (Application.Current.Resources["FirstLevelSelected"] as ControlTemplate);
                }
                else
                {
                    (PanelButtonsFirstLevel.Children[i] as Button).Template = (Application.Current.Resources["FirstLevel"] as ControlTemplate);
                }
            }
        }
        #endregion

    }
}
