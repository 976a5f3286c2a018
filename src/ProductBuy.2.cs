/*
 * Defines a basket item control that builds itself from the embedded ProductBuy.xaml template and
 * then looks up its named image, remove and quantity parts. Setting ProductElement shows the
 * product's image, setting ProductPanel to Compare hides the quantity box, and setting Quantity
 * copies the number into the up-down control. Clicking the remove image raises a bubbling Remove
 * routed event with this control as source. The template is applied in the constructor because
 * each property callback reads the parts found there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.IO;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SnowboardShop
{
    public class ProductBuy : Control
    {
        #region Definitions
        /// <summary>
        /// Registered with the Telerik event manager using Bubble routing, so parent elements can
        /// handle removal for any item they contain.
        /// </summary>
        public static readonly Telerik.Windows.RoutedEvent RemoveEvent = Telerik.Windows.EventManager.RegisterRoutedEvent(
            "Remove", Telerik.Windows.RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductBuy));

        public static readonly DependencyProperty ProductElementProperty = DependencyProperty.Register(
            "ProductElement", typeof(Product), typeof(ProductBuy),
            new Telerik.Windows.PropertyMetadata(OnProductElementChanged));

        public static readonly DependencyProperty ProductPanelProperty = DependencyProperty.Register(
            "ProductPanel", typeof(ProductPlace), typeof(ProductBuy), new Telerik.Windows.PropertyMetadata(OnProductPanelChanged));

        public static readonly DependencyProperty QuantityProperty = DependencyProperty.Register(
            "Quantity", typeof(int), typeof(ProductBuy),
            new Telerik.Windows.PropertyMetadata(OnQuantityChanged));

        #endregion

        #region Controls
        Image image;
        Image remove;
        RadNumericUpDown quantity;
        #endregion

        #region Initializations
        public ProductBuy()
        {
            // Read the template from the embedded resource stream
            Stream sourceStream = this.GetType().Assembly.GetManifestResourceStream("SnowboardShop.ProductBuy.xaml");
            // The whole resource is read as text because XamlReader.Load parses a string.
            StreamReader sourceReader = new StreamReader(sourceStream);
            String source = sourceReader.ReadToEnd();
            sourceReader.Close();
            this.Template = XamlReader.Load(source) as ControlTemplate;
            // Applying the template here runs OnApplyTemplate immediately, so the parts exist
            // before any property change callback uses them.
            this.ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            image = this.GetTemplateChild("image") as Image;
            remove = this.GetTemplateChild("remove") as Image;
            quantity = this.GetTemplateChild("quantity") as RadNumericUpDown;
            // Zero decimal digits make the quantity show as a whole number.
            quantity.NumberFormatInfo.NumberDecimalDigits = 0;
            InitializeEvents();
        }
        #endregion

        #region Events

        public event RoutedEventHandler Remove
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

        public Product ProductElement
        {
            get { return (Product)GetValue(ProductElementProperty); }
            set { SetValue(ProductElementProperty, value); }
        }

        static void OnProductElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy view = d as ProductBuy;
            Product product = (Product)e.NewValue;
            view.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(product.ImageSource, UriKind.Relative)); 
        }

        public ProductPlace ProductPanel
        {
            get { return (ProductPlace)GetValue(ProductPanelProperty); }
            set { SetValue(ProductPanelProperty, value); }
        }

        static void OnProductPanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy view = d as ProductBuy;
            ProductPlace place = (ProductPlace)e.NewValue;

            // Only Compare changes anything; any other place leaves the quantity box as it was.
            if (place == ProductPlace.Compare)
            {
                view.quantity.Visibility = Visibility.Collapsed;
            }
        }

        public int Quantity
        {
            get { return (int)GetValue(QuantityProperty); }
            set { SetValue(QuantityProperty, value); }
        }

        static void OnQuantityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductBuy view = d as ProductBuy;
            // The new value is pushed into the up-down control; this code does not write edits
            // made in the control back to Quantity.
            view.quantity.Value = (int)e.NewValue;
        }

        void InitializeEvents()
        {
            remove.MouseLeftButtonDown += new MouseButtonEventHandler(remove_MouseLeftButtonDown);
        }

        void remove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event args name this control as source, so a handler can tell which item asked
            // to be removed.
            OnRemove(new RadRoutedEventArgs(RemoveEvent, this));
        }

        protected virtual void OnRemove(RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }
        #endregion

    }
}
