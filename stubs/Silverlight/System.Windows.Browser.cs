// Stand-in of Silverlight's bridge to the host page (System.Windows.Browser). What the page's script
// and the browser do with the plug-in's calls is the host's: the browser stand-in sets HtmlPage.Host.
using System;
using System.Collections.Generic;

namespace System.Windows.Browser
{
    /// <summary>
    /// The host page and browser, as the plug-in sees them.
    /// </summary>
    public interface IBrowserHost
    {
        object InvokeScript(string name, object[] args);

        void Navigate(Uri navigateToUri);

        object Eval(string code);
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute
    {
    }

    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();
        private static readonly HtmlDocument document = new HtmlDocument();
        private static readonly Dictionary<string, object> scriptableObjects = new Dictionary<string, object>();

        public static IBrowserHost Host { get; set; }

        public static HtmlWindow Window
        {
            get { return window; }
        }

        public static HtmlDocument Document
        {
            get { return document; }
        }

        /// <summary>
        /// The objects that script reaches by name.
        /// </summary>
        public static IDictionary<string, object> ScriptableObjects
        {
            get { return scriptableObjects; }
        }

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            scriptableObjects[scriptKey] = instance;
        }
    }

    public sealed class HtmlDocument
    {
        public object Invoke(string name, params object[] args)
        {
            return HtmlPage.Host.InvokeScript(name, args);
        }
    }

    public sealed class HtmlWindow
    {
        public void Navigate(Uri navigateToUri)
        {
            HtmlPage.Host.Navigate(navigateToUri);
        }

        public object Eval(string code)
        {
            return HtmlPage.Host.Eval(code);
        }
    }
}
