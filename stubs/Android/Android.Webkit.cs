// Stand-in for Android.Webkit (Mono.Android) and AndroidX.WebKit: a web view keeps its settings, its
// clients, its JavaScript interfaces and the address it was asked to load; no page is fetched and no
// script runs, so a script's callback gets null. The cookie manager keeps cookies by host.
using Android.Content;
using Android.Runtime;

namespace Android.Webkit
{
    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public enum CacheModes
    {
        Default = -1,
        NoCache = 2,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public CacheModes CacheMode { get; set; } = CacheModes.Default;

        public bool PaymentRequestEnabled { get; set; }
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
    }

    public class WebViewClient : Java.Lang.Object
    {
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public class WebView : Android.Views.ViewGroup
    {
        private readonly Dictionary<string, Java.Lang.Object> _interfaces = new();

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new();

        /// <summary>The address last asked to load.</summary>
        public string Url { get; private set; }

        public WebViewClient WebViewClient { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _interfaces;

        public void LoadUrl(string url) => Url = url;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _interfaces[interfaceName] = obj;

        /// <summary>No script runs here, so the result handed to the callback is null.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback) => resultCallback?.OnReceiveValue(null);
    }

    /// <summary>Keeps the cookies set for each host, "name=value" with their attributes.</summary>
    public class CookieManager : Java.Lang.Object
    {
        private readonly Dictionary<string, Dictionary<string, string>> _cookies = new();

        public static CookieManager Instance { get; } = new();

        public void SetCookie(string url, string value, IValueCallback callback)
        {
            var host = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : url;
            var name = value.Split('=')[0];
            lock (_cookies)
            {
                if (!_cookies.TryGetValue(host, out var cookies))
                    _cookies[host] = cookies = new Dictionary<string, string>();
                cookies[name] = value.Split(';')[0];
            }
            callback?.OnReceiveValue(Java.Lang.Boolean.True);
        }

        /// <summary>The cookies of the host as a Cookie header, or null when it has none.</summary>
        public string GetCookie(string url)
        {
            var host = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : url;
            lock (_cookies)
                return _cookies.TryGetValue(host, out var cookies) ? string.Join("; ", cookies.Values) : null;
        }

        /// <summary>Cookies are kept in memory here, so there is nothing to write out.</summary>
        public void Flush()
        {
        }
    }
}

namespace AndroidX.WebKit
{
    using Android.Webkit;

    /// <summary>The features of the system web view: this one has all the app asks for.</summary>
    public static class WebViewFeature
    {
        public const string PaymentRequest = "PAYMENT_REQUEST";

        public static bool IsFeatureSupported(string feature) => feature == PaymentRequest;
    }

    public static class WebSettingsCompat
    {
        public static void SetPaymentRequestEnabled(WebSettings settings, bool enabled) => settings.PaymentRequestEnabled = enabled;
    }
}
