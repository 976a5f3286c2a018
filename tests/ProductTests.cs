/*
 * Tests for the product tiles and the details view. They cover hover effects, opening a tile and
 * returning to the gallery, wheel scrolling in both layouts, and the price panel with its bubbling
 * Remove event. Sizes and offsets are read from live controls after each command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Xunit;

namespace SnowboardShop.Tests
{
    public class ProductTests
    {
        [Fact]
        public void HoverGrowsTheThumbnailAndShowsTheBackground()
        {
            using (Shop shop = new Shop())
            {
                Product tile = shop.Tiles[2];
                Image thumb = (Image)tile.FindName("ThumbImage");
                Rectangle background = (Rectangle)tile.FindName("background");

                shop.Do("hover 2");
                // Hovering grows the thumbnail by 2 pixels each way, from 70x125 to 72x127, and
                // shows the tile background.
                Assert.Equal(72, thumb.ActualWidth);
                Assert.Equal(127, thumb.ActualHeight);
                Assert.Equal(Visibility.Visible, background.Visibility);

                shop.Do("leave 2");
                Assert.Equal(70, thumb.ActualWidth);
                Assert.Equal(125, thumb.ActualHeight);
                Assert.Equal(Visibility.Collapsed, background.Visibility);
            }
        }

        [Fact]
        public void TileOpensTheProductAndBackToAllReturnsToTheGallery()
        {
            using (Shop shop = new Shop())
            {
                Product tile = shop.Tiles[7];
                ScrollViewer gallery = shop.Find<ScrollViewer>("ContentArea");
                ProductBuy pricePanel = shop.Find<ProductBuy>("pricePanel");

                shop.Do("tile 7");
                // Opening tile 7 records the history entry "products/7" titled with the tile's
                // name.
                Assert.Contains("history: products/7 (" + tile.ProductName + ")", shop.Output);
                // The details image is the first child of ProductDetails and loads the tile's full
                // image, not its thumbnail.
                Image details = (Image)shop.Find<Grid>("ProductDetails").Children[0];
                Assert.Equal(tile.ImageSource, ((BitmapImage)details.Source).UriSource.OriginalString);
                Assert.Same(tile, pricePanel.ProductElement);
                Assert.Equal(Visibility.Visible, pricePanel.Visibility);
                Assert.Equal(-10, ((TranslateTransform)pricePanel.RenderTransform).Y);
                // In details mode the gallery is one row 134 pixels high: its extent is one tile
                // tall and it is scrolled across to the opened tile, 7 tile widths in.
                Assert.Equal(134, gallery.Height);
                Assert.Equal(7 * tile.ActualWidth, gallery.HorizontalOffset);
                Assert.Equal(tile.ActualHeight, gallery.ExtentHeight);
                Assert.Equal(Visibility.Visible, shop.Find<TextBlock>("BackToAll").Visibility);

                shop.Do("click BackToAll");
                Assert.Equal(468, gallery.Height);
                Assert.Equal(Visibility.Visible, gallery.ComputedVerticalScrollBarVisibility);
                // Back in the gallery the tiles wrap again, so nothing is wider than the viewport
                // and scrolling is vertical.
                Assert.True(gallery.ExtentWidth <= gallery.ViewportWidth);
                Assert.Equal(Visibility.Collapsed, shop.Find<Grid>("ProductDetails").Visibility);
                Assert.Equal(Visibility.Collapsed, shop.Find<TextBlock>("BackToAll").Visibility);
                Assert.Equal(-400, ((TranslateTransform)pricePanel.RenderTransform).Y);
            }
        }

        [Fact]
        public void WheelScrollsTheGalleryDownAndTheDetailsRowAcross()
        {
            using (Shop shop = new Shop())
            {
                ScrollViewer gallery = shop.Find<ScrollViewer>("ContentArea");
                shop.Do("wheel -120");
                Assert.Equal(gallery.ScrollableHeight, gallery.VerticalOffset);
                Assert.True(gallery.VerticalOffset > 0);
                shop.Do("wheel 120");
                Assert.Equal(0, gallery.VerticalOffset);

                shop.Do("tile 1", "wheel -20");
                // "tile 1" scrolls the row one tile width across, and a wheel delta of -20 then
                // moves it 100 more pixels to the right.
                Assert.Equal(shop.Tiles[0].ActualWidth + 100, gallery.HorizontalOffset);
                shop.Do("wheel -1200");
                // A large delta stops at ScrollableWidth instead of running past the end of the
                // row.
                Assert.Equal(gallery.ScrollableWidth, gallery.HorizontalOffset);
            }
        }

        [Fact]
        public void PricePanelShowsTheProductAndRaisesRemoveToItsParent()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("tile 4");
                ProductBuy pricePanel = shop.Find<ProductBuy>("pricePanel");
                Image image = shop.Find<Image>("image");
                RadNumericUpDown quantity = shop.Find<RadNumericUpDown>("quantity");
                Assert.Equal(shop.Tiles[4].ImageSource, ((BitmapImage)image.Source).UriSource.OriginalString);

                // Setting Quantity on the panel updates the numeric up-down inside it.
                pricePanel.Quantity = 3;
                Assert.Equal(3, quantity.Value);
                pricePanel.ProductPanel = ProductPlace.Compare;
                // In the Compare place the quantity box is hidden.
                Assert.Equal(Visibility.Collapsed, quantity.Visibility);

                object removed = null;
                ((UIElement)pricePanel.Parent).AddHandler(ProductBuy.RemoveEvent, new RoutedEventHandler(delegate(object sender, RoutedEventArgs e) { removed = ((RadRoutedEventArgs)e).Source; }));
                shop.Do("click remove");
                Assert.Same(pricePanel, removed);
            }
        }
    }
}
