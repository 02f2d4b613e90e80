using System;
using CoreGraphics;
using Foundation;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Commands;
using SytaRio.Core.ViewModels;
using UIKit;
using WebKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register("WebBrowserView")]
    public partial class WebBrowserView : BaseView<WebBrowserViewModel>, IWKNavigationDelegate
    {
        bool _initialLoadCompleted;

        public WebBrowserView(IntPtr handle)
            : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            ConfigureViews();
        }

        void ConfigureViews()
        {
            Title = TypedViewModel.Title;

            WebView.NavigationDelegate = this;
            // The loading indicator starts when the first request is sent and stops on its first
            // finish or on any failure.
            WebView.LoadRequest(new NSUrlRequest(new NSUrl(TypedViewModel.Url)));

            ShowLoadingIndicator(true);
        }

        void ShowLoadingIndicator(bool show)
        {
            if (show)
            {
                LoadingIndicator.StartAnimating();
            }
            else
            {
                LoadingIndicator.StopAnimating();
            }
        }

        #region WKNavigationDelegate

        [Export("webView:didFinishNavigation:")]
        public void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
            // Make sure we only hide the loading indicator the first time the webView finished its navigation.
            // We do this because even after the page finished its initial load, whenever a link is clicked,
            // the webView kicks off a mini-navigation which includes the delegate callbacks to start the 
            // navigation and finish the navigation.
            // We'd have a flicker on the screen whenever a link is clicked.
            if (!_initialLoadCompleted)
            {
                _initialLoadCompleted = true;
                ShowLoadingIndicator(false);
            }
        }

        /// <summary>
        /// A failed navigation hides the indicator but leaves _initialLoadCompleted false, so a
        /// later successful load still reaches the first-finish branch.
        /// </summary>
        [Export("webView:didFailNavigation:withError:")]
        public void DidFailNavigation(WKWebView webView, WKNavigation navigation, NSError error)
        {
            ShowLoadingIndicator(false);
        }

        [Export("webView:didFailProvisionalNavigation:withError:")]
        public void DidFailProvisionalNavigation(WKWebView webView, WKNavigation navigation, NSError error)
        {
            ShowLoadingIndicator(false);
        }

        /// <summary>
        /// Only tapped links that the view model calls external, and that iOS can open, leave the
        /// web view; everything else, including redirects and form posts, loads inside it.
        /// </summary>
        [Export("webView:decidePolicyForNavigationAction:decisionHandler:")]
        public void DecidePolicy(WKWebView webView, WKNavigationAction navigationAction, Action<WKNavigationActionPolicy> decisionHandler)
        {
            var request = navigationAction.Request;
            if (navigationAction.NavigationType == WKNavigationType.LinkActivated &&
                TypedViewModel.IsExternalLinkOrAction(request.Url.ToString()) &&
                 UIApplication.SharedApplication.CanOpenUrl(request.Url))
            {
                UIApplication.SharedApplication.OpenUrl(request.Url);
                // The web view load is cancelled so the link opens only in the outside app, not in
                // both places.
                decisionHandler(WKNavigationActionPolicy.Cancel);
            }
            else
            {
                decisionHandler(WKNavigationActionPolicy.Allow);
            }
        }

        #endregion
    }
}
