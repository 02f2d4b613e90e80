using Foundation;

namespace SytaRio.iOS.Views
{
    partial class WebBrowserView
    {
        [Outlet]
        UIKit.UIActivityIndicatorView LoadingIndicator { get; set; }

        [Outlet]
        WebKit.WKWebView WebView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (LoadingIndicator != null)
            {
                LoadingIndicator.Dispose();
                LoadingIndicator = null;
            }

            if (WebView != null)
            {
                WebView.Dispose();
                WebView = null;
            }
        }
    }
}
