using System;
using Android.Webkit;

namespace SytaRio.Droid
{
    /// <summary>
    /// A web chrome client that hands a page's file chooser to the screen's action. A null answer
    /// leaves it to the client's default handling.
    /// </summary>
    public class ActionWebChromeClient : WebChromeClient
    {
        public Func<WebView, IValueCallback, FileChooserParams, bool?> OnShowFileChooserAction { get; set; }

        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
            => OnShowFileChooserAction?.Invoke(webView, filePathCallback, fileChooserParams) ?? base.OnShowFileChooser(webView, filePathCallback, fileChooserParams);
    }
}
