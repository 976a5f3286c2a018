/*
 * A control for one product entry in the shop, made of an image, a quantity spinner and a remove
 * icon. The constructor reads its template from embedded XAML and applies it at once, so
 * OnApplyTemplate stores the template parts in fields before any property callback reads them.
 * Three dependency properties push values into those parts: ProductElement sets the picture,
 * ProductPanel hides the spinner for the Compare place, and Quantity sets the spinner's value.
 * Clicking the remove icon raises the bubbling Remove routed event with this control as source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SnowboardShop
{
    public class ProductBuy : Control
    {
        private Image image;
        private Image remove;
        private Telerik.Windows.Controls.RadNumericUpDown quantity;

        public ProductBuy()
        {
            // The resource name is the default namespace plus the XAML file name, so renaming
            // either breaks the lookup.
            System.IO.Stream stream = this.GetType().Assembly.GetManifestResourceStream("SnowboardShop.ProductBuy.xaml");
            System.IO.StreamReader reader = new System.IO.StreamReader(stream);
            string template = reader.ReadToEnd();
            reader.Close();
            this.Template = System.Windows.Markup.XamlReader.Load(template) as ControlTemplate;
            // Applying the template here runs OnApplyTemplate inside the constructor, so the part
            // fields are filled before any property value can be set.
            this.ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.image = this.GetTemplateChild("image") as Image;
            this.remove = this.GetTemplateChild("remove") as Image;
            this.quantity = this.GetTemplateChild("quantity") as RadNumericUpDown;
            // Zero decimal digits makes the spinner show whole numbers, matching the int Quantity
            // property.
            this.quantity.NumberFormatInfo.NumberDecimalDigits = 0;
            this.InitializeEvents();
        }
        public event System.Windows.RoutedEventHandler Remove
        {
            add
            {
                this.AddHandler(RemoveEvent, value);
            }
            remove
            {
                this.RemoveHandler(RemoveEvent, value);
            }
        }

        /// <summary>
        /// With Bubble routing, the event travels from this control up through its ancestors, so a
        /// parent can handle Remove for every item it holds.
        /// </summary>
        public static readonly Telerik.Windows.RoutedEvent RemoveEvent =
            Telerik.Windows.EventManager.RegisterRoutedEvent("Remove", Telerik.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(ProductBuy));

        public static readonly DependencyProperty ProductElementProperty =
            DependencyProperty.Register("ProductElement", typeof(Product), typeof(ProductBuy), new Telerik.Windows.PropertyMetadata(OnProductElementChanged));

        public Product ProductElement
        {
            get
            {
                return (Product)this.GetValue(ProductElementProperty);
            }
            set
            {
                this.SetValue(ProductElementProperty, value);
            }
        }

        private static void OnProductElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy productBuy = d as ProductBuy;
            Product product = (Product)e.NewValue;
            // ImageSource is read as a relative URI; a null product throws here.
            productBuy.image.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(product.ImageSource, System.UriKind.Relative));
        }
        public static readonly DependencyProperty ProductPanelProperty =
            DependencyProperty.Register("ProductPanel", typeof(ProductPlace), typeof(ProductBuy), new Telerik.Windows.PropertyMetadata(OnProductPanelChanged));

        public ProductPlace ProductPanel
        {
            get
            {
                return (ProductPlace)this.GetValue(ProductPanelProperty);
            }
            set
            {
                this.SetValue(ProductPanelProperty, value);
            }
        }

        private static void OnProductPanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy productBuy = d as ProductBuy;
            ProductPlace productPanel = (ProductPlace)e.NewValue;
            // Only Compare collapses the spinner; any other value leaves its visibility as it
            // already is.
            if (productPanel == ProductPlace.Compare)
            {
                productBuy.quantity.Visibility = Visibility.Collapsed;
            }
        }
        public static readonly DependencyProperty QuantityProperty =
            DependencyProperty.Register("Quantity", typeof(int), typeof(ProductBuy), new Telerik.Windows.PropertyMetadata(OnQuantityChanged));

        public int Quantity
        {
            get
            {
                return (int)this.GetValue(QuantityProperty);
            }
            set
            {
                this.SetValue(QuantityProperty, value);
            }
        }

        private static void OnQuantityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy productBuy = d as ProductBuy;
            // This copies the value one way, into the spinner; edits made in the spinner are not
            // written back to Quantity here.
            productBuy.quantity.Value = (int)e.NewValue;
        }

        private void InitializeEvents()
        {
            this.remove.MouseLeftButtonDown += new MouseButtonEventHandler(remove_MouseLeftButtonDown);
        }

        private void remove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event's source is this control, so a handler can tell which product entry asked
            // to be removed.
            this.OnRemove(new RadRoutedEventArgs(RemoveEvent, this));
        }
        /// <summary>
        /// Virtual so a subclass can change or extend how Remove is raised.
        /// </summary>
        protected virtual void OnRemove(RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }
    }
}
