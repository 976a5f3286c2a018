/*
 * Stores a snowboard product's catalogue data on a user control and highlights its thumbnail while
 * the mouse is over it. Most properties only read and write a backing field. ThumbSource also
 * loads the picture into ThumbImage, so it can only be set after the constructor has run
 * InitializeComponent. The two mouse handlers, hooked up in the constructor, undo each other's
 * changes to the background element and the thumbnail size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SnowboardShop
{
    public partial class Product : UserControl
    {
        bool _NewModel;
        bool _Promotion;
        int _Category;
        Target _Target;

        string _ProductName;
        string _ImageSource;
        string _thumbSource;
        string _Description;
        int _Price;

        double _Size;
        double _Lenght;
        double _NoseWidth;
        double _WaistWidth;
        double _TaleWidth;
        double _Stance;

        public bool NewModel
        {
            get { return _NewModel;}
            set { _NewModel = value;}
        }
        public bool Promotion
        {
            get { return _Promotion; }
            set { _Promotion = value; }
        }
        public int Category
        {
            get { return _Category; }
            set { _Category = value; }
        }
        public Target Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }
        public string ImageSource
        {
            get { return _ImageSource; }
            set { _ImageSource = value; }
        }
        public string ThumbSource
        {
            get { return _thumbSource; }
            // The field is assigned first and the value is then read as a relative URI. A null
            // value makes the Uri constructor throw, which leaves the field updated but the
            // displayed image unchanged.
            set { _thumbSource = value; ThumbImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(value, UriKind.Relative)); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public int Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
       
        public double Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        public double Lenght
        {
            get { return _Lenght; }
            set { _Lenght = value; }
        }
        public double NoseWidth
        {
            get { return _NoseWidth; }
            set { _NoseWidth = value; }
        }
        public double WaistWidth
        {
            get { return _WaistWidth; }
            set { _WaistWidth = value; }
        }
        public double TaleWidth
        {
            get { return _TaleWidth; }
            set { _TaleWidth = value; }
        }
        public double Stance
        {
            get { return _Stance; }
            set { _Stance = value; }
        }
        //ta metoda pozwala na zmianę tła kiedy kursor najeżdza na produkt
        public Product()
        {
            // Must come first, because ThumbImage and background only exist once the markup has
            // been loaded.
            InitializeComponent();
            // Only the thumbnail raises these events, so hovering over other parts of the control
            // has no effect.
            ThumbImage.MouseEnter += new MouseEventHandler(Product_MouseEnter);
            ThumbImage.MouseLeave += new MouseEventHandler(Product_MouseLeave);

        }
        //zdarzenie - najazd kursorem na produkt w Product.xaml
        void Product_MouseEnter(object sender, MouseEventArgs e)
        {
            // Setting Visible on enter and Collapsed on leave keeps the highlight tied to the
            // hover state.
            background.Visibility = System.Windows.Visibility.Visible;
            // Grows the thumbnail from 70x125 to 72x127, two units in each direction.
            ThumbImage.Width = 72;
            ThumbImage.Height = 127;
        }
        //zdarzenie - kursor zszedł z produktu w Product.xaml
        void Product_MouseLeave(object sender, MouseEventArgs e)
        {
            // Collapsed also removes the element from layout, unlike Hidden.
            background.Visibility = System.Windows.Visibility.Collapsed;
            // Restores the resting size, which must match the starting size for the effect to stay
            // symmetric.
            ThumbImage.Width = 70;
            ThumbImage.Height = 125;
        }
    }
}
