using System;
using Android.Webkit;

namespace SytaRio.Droid
{
    /// <summary>
    /// A web view client that hands the page events to the screen's actions. A null answer to a
    /// link leaves it to the client's default handling.
    /// </summary>
    public class ActionWebViewClient : WebViewClient
    {
        public Action<WebView, string> OnPageFinishedAction { get; set; }

        public Action<WebView, IWebResourceRequest, WebResourceError> OnReceivedErrorAction { get; set; }

        public Func<WebView, IWebResourceRequest, bool?> OnShouldOverrideUrlLoadingAction { get; set; }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            OnPageFinishedAction?.Invoke(view, url);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
            OnReceivedErrorAction?.Invoke(view, request, error);
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            => OnShouldOverrideUrlLoadingAction?.Invoke(view, request) ?? base.ShouldOverrideUrlLoading(view, request);
    }
}
