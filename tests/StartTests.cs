/*
 * Tests for startup and the first catalogue load. They check that the page and the scriptable
 * Navigator are registered, that each item of Items.xml becomes a tile in the same order with the
 * same fields, and that a catalogue call without a running service is reported to the browser as a
 * script error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Xml.Linq;
using Xunit;

namespace SnowboardShop.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsThePageAndRegistersTheNavigator()
        {
            using (Shop shop = new Shop())
            {
                Assert.IsType<Page>(Application.Current.RootVisual);
                Assert.IsType<Navigator>(HtmlPage.ScriptableObjects["Navigator"]);
            }
        }

        [Fact]
        public void CatalogueShowsEachItemOfTheServiceInFileOrder()
        {
            using (Shop shop = new Shop())
            {
                List<XElement> items = Shop.Items;
                List<Product> tiles = shop.Tiles;
                Assert.Equal(items.Count, tiles.Count);
                // The item elements are in the data contract's namespace, read here from the first
                // item, so every field is looked up in it.
                XNamespace ns = items[0].Name.Namespace;
                for (int i = 0; i < items.Count; i++)
                {
                    Assert.Equal((string)items[i].Element(ns + "Name"), tiles[i].ProductName);
                    // Tiles keep the thumbnail path: "Data/Images/thumb" followed by the item's
                    // Image value.
                    Assert.Equal("Data/Images/thumb" + (string)items[i].Element(ns + "Image"), tiles[i].ThumbSource);
                    Assert.Equal((int)items[i].Element(ns + "Price"), tiles[i].Price);
                    Assert.Equal((int)items[i].Element(ns + "Category"), tiles[i].Category);
                    Assert.Equal((bool)items[i].Element(ns + "NewModel"), tiles[i].NewModel);
                    Assert.Equal((bool)items[i].Element(ns + "Promotion"), tiles[i].Promotion);
                    // The Target text and the enum name are compared without case, so their
                    // spelling may differ only in case.
                    Assert.Equal(((string)items[i].Element(ns + "Target")).ToLowerInvariant(), tiles[i].Target.ToString().ToLowerInvariant());
                }
            }
        }

        [Fact]
        public void CatalogueCallThatFailsIsReportedToTheBrowser()
        {
            // Shop(false) starts no service, so GetItems fails. The error surfaces as a script
            // throw that names the page's completion handler.
            using (Shop shop = new Shop(false))
            {
                Assert.Contains("script: throw new Error(\"Unhandled Error in Silverlight 2 Application ", shop.Output);
                Assert.Contains("SnowboardShop.Page.client_GetItemsCompleted", shop.Output);
            }
        }
    }
}
