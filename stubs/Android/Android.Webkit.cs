// Stand-in for Android.Webkit (Mono.Android) and AndroidX.WebKit: a web view keeps its settings, its
// clients and its JavaScript interfaces, and loads a page plainly: it fetches the address (on this
// machine; any other fails, as off line) with the cookie manager's cookies, keeps the page's title
// and text, and tells its client the page finished (or of the error). No script runs, so a script's
// callback gets null; a page's call of a JavaScript interface is made by the host
// (CallJavascriptInterface). The cookie manager keeps cookies by host; web storage keeps nothing.
using System.Net;
using System.Text.RegularExpressions;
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

        bool IsForMainFrame { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
    }

    /// <summary>Told of the page events of the web view it is set on; by default the web view loads every link itself.</summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    /// <summary>Told when a page asks for a file; by default no chooser is shown.</summary>
    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        /// <summary>What the page's file input accepts.</summary>
        public class FileChooserParams : Java.Lang.Object
        {
            public string[] AcceptTypes { get; set; } = Array.Empty<string>();

            /// <summary>An intent that opens a document picker for the accepted types.</summary>
            public Intent CreateIntent()
            {
                return new Intent(Intent.ActionGetContent).SetType(AcceptTypes.Length == 1 && !string.IsNullOrEmpty(AcceptTypes[0]) ? AcceptTypes[0] : "*/*");
            }

            /// <summary>The file picked in the answer of the picker, or null when none was picked.</summary>
            public static Android.Net.Uri[] ParseResult(int resultCode, Intent data)
                => resultCode == (int)Android.App.Result.Ok && data?.Data != null ? new[] { data.Data } : null;
        }
    }

    /// <summary>The web storage of the app's web views; pages store nothing here, so there is nothing to delete.</summary>
    public class WebStorage : Java.Lang.Object
    {
        public static WebStorage Instance { get; } = new();

        public void DeleteAllData()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public class WebView : Android.Views.ViewGroup
    {
        private static readonly HttpClient Client = new(new HttpClientHandler { UseCookies = false });
        private readonly Dictionary<string, Java.Lang.Object> _interfaces = new();

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new();

        /// <summary>The address last asked to load.</summary>
        public string Url { get; private set; }

        /// <summary>The title of the page loaded.</summary>
        public string Title { get; private set; }

        /// <summary>The text the page loaded shows, without its markup.</summary>
        public string Text { get; private set; }

        public WebViewClient WebViewClient { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _interfaces;

        /// <summary>
        /// Loads the page on another thread: fetched with the cookies of its host, its title and
        /// text kept, then the client told the page finished, or of the error when none came.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
            Task.Run(async () =>
            {
                try
                {
                    // The device reaches this machine only; a page elsewhere fails as off line.
                    if (!new Uri(url).IsLoopback)
                        throw new HttpRequestException("No route to " + url);
                    using var request = new HttpRequestMessage(HttpMethod.Get, url);
                    if (CookieManager.Instance.GetCookie(url) is { } cookies)
                        request.Headers.Add("Cookie", cookies);
                    using var response = await Client.SendAsync(request);
                    var html = await response.Content.ReadAsStringAsync();
                    Title = WebUtility.HtmlDecode(Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value);
                    var body = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline).Groups[1].Value;
                    Text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(body, "<[^>]+>", " "), @"\s+", " ").Trim());
                }
                catch (HttpRequestException)
                {
                    WebViewClient?.OnReceivedError(this, new PageRequest(url), new WebResourceError());
                    return;
                }
                WebViewClient?.OnPageFinished(this, url);
            });
        }

        /// <summary>A page's script calling the method a JavaScript interface exports under the name given.</summary>
        public void CallJavascriptInterface(string interfaceName, string method, params object[] args)
        {
            var target = _interfaces[interfaceName];
            target.GetType().GetMethods().Single(m => m.GetCustomAttributes(typeof(JavascriptInterfaceAttribute), true).Length > 0
                && ((m.GetCustomAttributes(typeof(Java.Interop.ExportAttribute), true).FirstOrDefault() as Java.Interop.ExportAttribute)?.Name ?? m.Name) == method).Invoke(target, args);
        }

        /// <summary>The page asked to load, so the main frame's own request.</summary>
        private sealed class PageRequest(string url) : Java.Lang.Object, IWebResourceRequest
        {
            public Android.Net.Uri Url => Android.Net.Uri.Parse(url);

            public bool IsForMainFrame => true;
        }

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

        public void RemoveAllCookies(IValueCallback callback)
        {
            bool removed;
            lock (_cookies)
            {
                removed = _cookies.Count > 0;
                _cookies.Clear();
            }
            callback?.OnReceiveValue(removed ? Java.Lang.Boolean.True : Java.Lang.Boolean.False);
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
