/*
 * Tests for the catalogue filters. Each test starts a fresh Shop, drives the page through text
 * commands with Do, and then compares the names of the visible tiles (Shown) with the names of the
 * tiles that pass a predicate (Where). The expected list is worked out from the tiles' own Price,
 * Category, Target and flag values, so the tests hold for any content of Items.xml.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Browser;
using Xunit;

namespace SnowboardShop.Tests
{
    public class FilterTests
    {
        [Fact]
        public void CheckBoxesHideTargetGroupsAndRequireTheFlags()
        {
            using (Shop shop = new Shop())
            {
                // Clicks toggle the boxes. Here they uncheck Men and Children, so only women's
                // boards stay visible.
                shop.Do("click Men", "click Children");
                Assert.Equal(shop.Where(delegate(Product p) { return p.Target == Target.Woman; }), shop.Shown);

                // Now Men and Children are checked again, Women is unchecked and New is checked.
                // The target boxes hide a group, while New demands the flag, so both rules apply
                // together.
                shop.Do("click Men", "click Children", "click Women", "click New");
                Assert.Equal(shop.Where(delegate(Product p) { return p.Target != Target.Woman && p.NewModel; }), shop.Shown);

                // With all targets back on, New and Promotion both checked keep only boards that
                // carry both flags.
                shop.Do("click Women", "click Promotion");
                Assert.Equal(shop.Where(delegate(Product p) { return p.NewModel && p.Promotion; }), shop.Shown);

                shop.Do("click New");
                // Unchecking New leaves Promotion as the only rule.
                Assert.Equal(shop.Where(delegate(Product p) { return p.Promotion; }), shop.Shown);
                // Shows that the catalogue has promoted boards, so the equality above compared a
                // list that is not empty.
                Assert.NotEmpty(shop.Shown);
            }
        }

        [Fact]
        public void CheckBoxToggledBeforeTheCatalogueArrivesIsNoError()
        {
            // Runs on the UI dispatcher after the start, while GetItems is still pending.
            Dispatcher.Current.BeginInvoke(delegate
            {
                // The toggle is queued from inside a call already on the dispatcher, so it runs
                // after the start has begun but before the catalogue reply is handled.
                Dispatcher.Current.BeginInvoke(delegate { ((CheckBox)HostPage.Find(Application.Current.RootVisual, "Men")).IsChecked = false; });
            });
            using (Shop shop = new Shop())
            {
                // An unhandled error would show in the output as a "script:" line, as in
                // StartTests.
                Assert.DoesNotContain("script:", shop.Output);
                // Every item of the service still becomes a visible tile after the early toggle.
                Assert.Equal(Shop.Items.Count, shop.Shown.Count);
            }
        }

        [Fact]
        public void PriceRangeShowsTheBoardsWithinItsBoundsAndItsLabel()
        {
            using (Shop shop = new Shop())
            {
                int boundary = shop.Tiles[0].Price;
                shop.Do("select RadPriceSlider " + boundary + " 400");
                // The label shows the two bounds as "low x high", for example "150 x 400".
                Assert.Equal(boundary + " x 400", shop.Find<TextBlock>("RadPriceSliderValue").Text);
                Assert.Equal(shop.Where(delegate(Product p) { return p.Price >= boundary && p.Price <= 400; }), shop.Shown);
                Assert.Contains(shop.Tiles[0].ProductName, shop.Shown);
            }
        }

        [Fact]
        public void CategoryRangeShowsTheBoardsWithinItsBounds()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("select RadCategorySlider 20 60");
                // Both bounds are inclusive: a board of category 20 or 60 stays shown.
                Assert.Equal(shop.Where(delegate(Product p) { return p.Category >= 20 && p.Category <= 60; }), shop.Shown);
            }
        }

        [Fact]
        public void MinimumSlidersHideCheaperAndLowerBoards()
        {
            using (Shop shop = new Shop())
            {
                shop.Do("slide PriceSlider 200");
                Assert.Equal(shop.Where(delegate(Product p) { return p.Price >= 200; }), shop.Shown);

                shop.Do("slide PriceSlider 0", "slide CategorySlider 50");
                Assert.Equal(shop.Where(delegate(Product p) { return p.Category >= 50; }), shop.Shown);
            }
        }

        [Fact]
        public void FilterInDetailsModeReturnsToTheGallery()
        {
            using (Shop shop = new Shop())
            {
                // "tile 2" opens the details view, where the gallery shrinks to one row. A filter
                // click must restore the full 468 height and hide BackToAll.
                shop.Do("tile 2", "click New");
                Assert.Equal(468, shop.Find<ScrollViewer>("ContentArea").Height);
                Assert.Equal(System.Windows.Visibility.Collapsed, shop.Find<TextBlock>("BackToAll").Visibility);
            }
        }
    }
}
