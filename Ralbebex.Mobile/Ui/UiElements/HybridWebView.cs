using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Web view whose page can call back into the app by name, and which reports when its
    /// content has loaded. The page calls back by navigating to hybrid://name/data; the platform
    /// raises <see cref="WebView.Navigating"/> for it and <see cref="WebView.Navigated"/> once a
    /// page has loaded.
    /// </summary>
    public class HybridWebView : WebView
    {
        private const string Scheme = "hybrid://";

        private readonly Dictionary<string, Action<string>> callbacks = new Dictionary<string, Action<string>>();

        public event EventHandler LoadFinished;

        /// <summary>
        /// Receives the page's HTML as the script left it, when the page hands it back.
        /// </summary>
        public Action<string> FinalHtml { get; set; }

        public HybridWebView()
        {
            Navigated += (s, e) => LoadFinished?.Invoke(this, EventArgs.Empty);
            Navigating += (s, e) =>
            {
                if (e.Url != null && e.Url.StartsWith(Scheme))
                {
                    e.Cancel = true;
                    var call = e.Url.Substring(Scheme.Length).Split(new[] { '/' }, 2);
                    InvokeCallback(call[0], call.Length > 1 ? Uri.UnescapeDataString(call[1]) : null);
                }
            };
        }

        public void RegisterCallback(string name, Action<string> callback)
        {
            callbacks[name] = callback;
        }

        public void LoadContent(string html)
        {
            Source = new HtmlWebViewSource { Html = html };
        }

        /// <summary>
        /// Runs the callback the page registered under the name; unknown names are ignored.
        /// </summary>
        public void InvokeCallback(string name, string data)
        {
            if (callbacks.TryGetValue(name, out var callback))
            {
                callback(data);
            }
        }
    }
}
