/*
 * Turns on PaymentRequest support in a WebView's settings, but only when the installed WebView
 * supports that feature; otherwise the call does nothing.
 */
using Android.Webkit;
using AndroidX.WebKit;

namespace SytaRio.Droid
{
    public static class WebViewGooglePayExtensions
    {
        public static void EnableGooglePay(this WebView webView)
        {
            if (WebViewFeature.IsFeatureSupported(WebViewFeature.PaymentRequest))
            {
                WebSettingsCompat.SetPaymentRequestEnabled(webView.Settings, true);
            }
        }
    }
}
