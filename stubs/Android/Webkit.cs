// Stand-in for Android.Views.View and Android.Webkit of Mono.Android: a WebView that keeps its
// settings, client, loaded URL and JavaScript interfaces (read by the host, which plays the page),
// and prints each script the app evaluates in the page, one line each, on standard output.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
        }

        public int Id { get; set; }
    }
}

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public interface IValueCallback
    {
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }

        public bool AllowFileAccess { get; set; }

        public bool AllowFileAccessFromFileURLs { get; set; }

        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        [Obsolete("deprecated in API 24")]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    public class WebView : Android.Views.View
    {
        private readonly Dictionary<string, Java.Lang.Object> _javascriptInterfaces = new();

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public WebViewClient WebViewClient { get; private set; }

        public string Url { get; private set; }

        /// <summary>Host: the objects the page's script sees, by name.</summary>
        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _javascriptInterfaces;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void LoadUrl(string url) => Url = url;

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _javascriptInterfaces[interfaceName] = obj;

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            if (Looper.MainLooper != null && !Looper.MainLooper.IsCurrentThread)
            {
                throw new Java.Lang.Exception("RuntimeException: a WebView method was called off the UI thread");
            }

            Console.WriteLine(script);
        }
    }
}
