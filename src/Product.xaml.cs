/*
 * A WPF user control that holds one snowboard's catalog data and shows its thumbnail, which grows
 * slightly and shows a background element while the pointer is over it. The constructor builds the
 * XAML tree first and then hooks the two hover handlers to the thumbnail image. Most properties
 * only store and return a private field. The ThumbSource setter also loads the image into the
 * thumbnail. Two enums give a product's place and the group it is meant for.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using System;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls.Navigation;
using System.Windows.Controls.Primitives;

namespace SnowboardShop
{
    public partial class Product : UserControl
    {
        /// <summary>
        /// Backing fields for the public properties; none of the setters below raises a change
        /// notification, so bound UI is not told when values change.
        /// </summary>
        private int _id;
        private bool _newModel ;
        private bool _promotion;
        private int _category;
        private Target _target;
        private string _producName;
        private string _imageSource;
        private string _thumbSource;
        private string _description;
        private int _price;
        private double _size;
        private double _lenght;
        private double _noseWidth;
        private double _waistWidth;
        private double _taleWidth;
        private double _stance;

        public Product()
        {
            // Must run before the handlers are attached, because ThumbImage is only created here;
            // attaching earlier would hit a null reference.
            InitializeComponent();

            // Hover is tracked on the thumbnail image only, so moving over other parts of the
            // control does not trigger the effect.
            ThumbImage.MouseEnter += Product_MouseEnter;
            ThumbImage.MouseLeave += Product_MouseLeave;
        }

        //События
        #region Events
        private void Product_MouseEnter(object sender, MouseEventArgs e)
        {
            background.Visibility = Visibility.Visible;
            // Grows the image by 2 pixels each way, from 70×125 to 72×127; Product_MouseLeave
            // restores exactly these numbers, so both pairs must change together.
            ThumbImage.Width = 72;
            ThumbImage.Height = 127;
        }

        private void Product_MouseLeave(object sender, MouseEventArgs e)
        {
            // Collapsed takes the background out of layout as well as hiding it.
            background.Visibility = Visibility.Collapsed;
            ThumbImage.Width = 70;
            ThumbImage.Height = 125;
        }
        #endregion

        //Свойства сноубордов
        #region Properties
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public bool NewModel
        {
            get
            {
                return _newModel;
            }

            set
            {
                _newModel = value;
            }
        }

        public bool Promotion
        {
            get
            {
                return _promotion;
            }

            set
            {
                _promotion = value;
            }
        }

        public int Category
        {
            get
            {
                return _category;
            }

            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// The property shares its name with the Target enum type; an unset field holds the enum's
        /// zero value, Man.
        /// </summary>
        public Target Target
        {
            get
            {
                return _target;
            }

            set
            {
                _target = value;
            }
        }

        public string ProductName
        {
            get
            {
                return _producName;
            }

            set
            {
                _producName = value;
            }
        }

        public string ImageSource
        {
            get
            {
                return _imageSource;
            }

            set
            {
                _imageSource = value;
            }
        }

        public string ThumbSource
        {
            get
            {
                return _thumbSource;
            }
            set
            {
                _thumbSource = value;
                // The field is assigned before the image is built, so if the Uri constructor
                // throws (for example on null), _thumbSource already holds the new value while the
                // old image stays on screen.
                ThumbImage.Source = new BitmapImage(new Uri(value, UriKind.Relative));
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Stored as an int, so a price cannot carry fractional units.
        /// </summary>
        public int Price
        {
            get
            {
                return _price;
            }

            set
            {
                _price = value;
            }
        }

        public double Size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
            }
        }

        public double Lenght
        {
            get
            {
                return _lenght;
            }

            set
            {
                _lenght = value;
            }
        }

        public double NoseWidth
        {
            get
            {
                return _noseWidth;
            }

            set
            {
                _noseWidth = value;
            }
        }

        public double WaistWidth
        {
            get
            {
                return _waistWidth;
            }

            set
            {
                _waistWidth = value;
            }
        }

        public double TaleWidth
        {
            get
            {
                return _taleWidth;
            }

            set
            {
                _taleWidth = value;
            }
        }

        public double Stance
        {
            get
            {
                return _stance;
            }

            set
            {
                _stance = value;
            }
        }

        #endregion
    }
    //miejsce, w którym znajdzie się produkt (koszyk lub porównanie)
    public enum ProductPlace
    {
        /// <summary>
        /// Underlying values follow declaration order: Basket is 0 and Compare is 1.
        /// </summary>
        Basket, Compare
    }
    //przypisze nam grupę, do której należy produkt (mężczyźni, kobiety, dzieci)
    public enum Target
    {
        /// <summary>
        /// Man is listed first, so it is the value 0 and the default for any Target field not set
        /// explicitly.
        /// </summary>
        Man,Woman,Child
    }
}
