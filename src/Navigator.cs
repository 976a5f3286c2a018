using System;
using System.Windows.Browser;

namespace SnowboardShop
{
    /// <summary>
    /// Make it possible for JavaScript to notify ASP.NET AJAX Silverlight History when the Silverlight application has navigated from one view to another, 
    /// e.g. user has clicked on a button or hyperlink.
    /// </summary>
    public class Navigator
    {
        static Navigator instance;
        static string currentEntry;

        /// <summary>
        /// Call this in your App.xaml.cs Application_Startup event
        /// </summary>
        public static void Initialize()
        {
            instance = new Navigator();
            // Script reaches this object under the name "Navigator". Callbacks only arrive after
            // this registration.
            HtmlPage.RegisterScriptableObject("Navigator", instance);
        }

        public static event EventHandler<EventArgs> Navigate;

        /// <summary>
        /// Your app can call this to add an item to the backstack
        /// </summary>
        public static void AddHistoryPoint(string entry, string title)
        {
            // The host page must define a script function named addHistoryPoint.
            HtmlPage.Document.Invoke("addHistoryPoint", entry, title);
        }

        [ScriptableMember]
        public void NavigateCallback(string entry)
        {
            // The entry is stored before raising the event so handlers can read it through Entry.
            currentEntry = entry;
            if (Navigate != null)
            {
                Navigate(this, EventArgs.Empty);
            }
        }
        
        public static string Entry { get { return currentEntry; } }
    }
}
