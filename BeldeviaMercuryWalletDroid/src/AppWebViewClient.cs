/*
 * Sends every WebView navigation to the shared app for a decision. Both overrides delegate to it,
 * and a true result stops the WebView from loading the URL itself.
 */
using System;
using Android.Webkit;

namespace Beldevia.Mercury.Wallet.Droid
{
    public class AppWebViewClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // A null request or URL passes null through to the app.
            return App.Instance.ShouldOverrideUrlLoading(request?.Url?.ToString());
        }

        [Obsolete("To keep until the min version is >= API 24")]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return App.Instance.ShouldOverrideUrlLoading(url);
        }
    }
}
