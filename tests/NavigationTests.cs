/*
 * Tests for top-level navigation. They cover the cube sides reached by the Products and Home
 * buttons, browser back, forward and typed entries, the basket button and the Powered by link.
 * Each navigation leaves a "history:" or "navigate:" line in the output, and errors leave
 * "script:" lines.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using Xunit;

namespace SnowboardShop.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// Checks everything that marks one side: products is cube face 3 and home face 2; the
        /// intro video pauses on products; the two buttons swap the FirstLevel and
        /// FirstLevelSelected templates; and the basket button and second-level panel appear only
        /// on products.
        /// </summary>
        private static void AssertSide(Shop shop, bool products)
        {
            Assert.Equal(products ? 3 : 2, shop.Find<RadCube>("RadCube1").SelectedIndex);
            Assert.Equal(products ? MediaElementState.Paused : MediaElementState.Playing, shop.Find<MediaElement>("Video").CurrentState);
            Assert.Same(Application.Current.Resources[products ? "FirstLevel" : "FirstLevelSelected"], shop.Find<Button>("HomeButton").Template);
            Assert.Same(Application.Current.Resources[products ? "FirstLevelSelected" : "FirstLevel"], shop.Find<Button>("ProductButton").Template);
            Visibility shown = products ? Visibility.Visible : Visibility.Collapsed;
            Assert.Equal(shown, shop.Find<Button>("ViewBasket").Visibility);
            Assert.Equal(shown, shop.Find<StackPanel>("PanelButtonsSecondLevel").Visibility);
        }

        [Fact]
        public void ProductsAndHomeTurnTheCube()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("click ProductButton");
                // Each navigation records its entry as "history: token (title)".
                Assert.Contains("history: products (Products)", shop.Output);
                AssertSide(shop, true);

                shop.Do("click HomeButton");
                Assert.Contains("history: home (Home)", shop.Output);
                AssertSide(shop, false);
            }
        }

        [Fact]
        public void BackForwardAndATypedEntryNavigate()
        {
            using (Shop shop = new Shop())
            {
                // After products then home, back returns to products and forward returns to home.
                shop.Do("click ProductButton", "click HomeButton", "back");
                AssertSide(shop, true);
                shop.Do("forward");
                AssertSide(shop, false);
                shop.Do("go products/5");
                // A typed "products/5" entry opens tile 5 in the price panel, just as clicking the
                // tile does.
                Assert.Same(shop.Tiles[5], shop.Find<ProductBuy>("pricePanel").ProductElement);
            }
        }

        [Fact]
        public void BasketButtonShowsTheBasketTab()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("click ProductButton", "click ViewBasket");
                // The basket is the third tab, index 2, of the filter tab control.
                Assert.Equal(2, shop.Find<RadTabControl>("FilterTabControl").SelectedIndex);
            }
        }

        [Fact]
        public void PoweredByOpensTheLink()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("click Poweredby");
                Assert.Contains("navigate: http://www.telerik.com/products/silverlight/overview.aspx", shop.Output);
            }
        }

        [Fact]
        public void BadEntryIsReportedAsOneScriptError()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("go products/x");
                string[] lines = shop.Output.Split('\n');
                string error = Array.Find(lines, delegate(string line) { return line.StartsWith("script: "); });
                // A non-numeric product id fails to parse, and the page reports it as one
                // JavaScript throw that carries the parse message.
                Assert.StartsWith("script: throw new Error(\"Unhandled Error in Silverlight 2 Application The input string 'x'", error);
                Assert.EndsWith("\");", error.TrimEnd('\r'));
            }
        }
    }
}
