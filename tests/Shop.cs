using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Browser;
using Microsoft.AspNetCore.Builder;
using SnowboardShop;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SnowboardShop.Tests
{
    /// <summary>
    /// The program as the browser stand-in starts it, with the service stand-in answering on the
    /// address that ServiceReferences.ClientConfig gives, or not running.
    /// </summary>
    public sealed class Shop : IDisposable
    {
        public static readonly Uri Endpoint = new SnowboardShopService.Service1Client().Endpoint.Address.Uri;

        private WebApplication service;
        private StringWriter output = new StringWriter();
        private HostPage browser;

        public Shop() : this(true)
        {
        }

        public Shop(bool serviceRunning)
        {
            // Every Page subscribes to the static Navigator.Navigate: the pages of earlier tests are
            // dropped from it, as the browser has one page only.
            typeof(Navigator).GetField("Navigate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // The service is started and stopped outside the UI dispatcher that an earlier test left
            // on this thread.
            SynchronizationContext.SetSynchronizationContext(null);
            if (serviceRunning)
            {
                service = global::SnowboardShopService.Program.Start(new string[] { "--urls", Endpoint.GetLeftPart(UriPartial.Authority), "--Logging:LogLevel:Default=Warning" });
            }
            browser = new HostPage(output);
            browser.Start();
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        public HostPage Browser
        {
            get { return browser; }
        }

        public T Find<T>(string name) where T : class
        {
            return HostPage.Find(browser.Root, name) as T;
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                browser.Command(command);
            }
        }

        public List<Product> Tiles
        {
            get
            {
                List<Product> tiles = new List<Product>();
                foreach (UIElement tile in browser.Gallery.Children)
                {
                    tiles.Add((Product)tile);
                }
                return tiles;
            }
        }

        /// <summary>
        /// The tiles shown, by name.
        /// </summary>
        public List<string> Shown
        {
            get
            {
                List<string> shown = new List<string>();
                foreach (Product tile in Tiles)
                {
                    if (tile.Visibility == Visibility.Visible)
                    {
                        shown.Add(tile.ProductName);
                    }
                }
                return shown;
            }
        }

        /// <summary>
        /// The names of the tiles that pass the rule.
        /// </summary>
        public List<string> Where(Predicate<Product> rule)
        {
            List<string> names = new List<string>();
            foreach (Product tile in Tiles)
            {
                if (rule(tile))
                {
                    names.Add(tile.ProductName);
                }
            }
            return names;
        }

        public static List<System.Xml.Linq.XElement> Items
        {
            get { return new List<System.Xml.Linq.XElement>(System.Xml.Linq.XElement.Load(Path.Combine(AppContext.BaseDirectory, "Items.xml")).Elements()); }
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            if (service != null)
            {
                service.StopAsync().Wait();
                service.DisposeAsync().AsTask().Wait();
            }
        }
    }
}
