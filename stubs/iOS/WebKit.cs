// Stand-in for WebKit (.NET for iOS): a web view keeps the page it was asked for and goes through the
// navigation its delegate sees (asked for a policy, then told it finished); no page is fetched or
// drawn. The host or a test taps a link in it (TapLink).
using Foundation;
using ObjCRuntime;
using UIKit;

namespace WebKit
{
    public enum WKNavigationType : long
    {
        LinkActivated,
        FormSubmitted,
        BackForward,
        Reload,
        FormResubmitted,
        Other = -1,
    }

    public enum WKNavigationActionPolicy : long
    {
        Cancel,
        Allow,
    }

    public interface IWKNavigationDelegate : INativeObject
    {
    }

    public class WKNavigation : NSObject
    {
    }

    public class WKNavigationAction : NSObject
    {
        internal WKNavigationAction(NSUrlRequest request, WKNavigationType navigationType)
        {
            Request = request;
            NavigationType = navigationType;
        }

        public NSUrlRequest Request { get; }

        public WKNavigationType NavigationType { get; }
    }

    public class WKWebView : UIView
    {
        public WKWebView(IntPtr handle) : base(handle)
        {
        }

        public WKWebView(CoreGraphics.CGRect frame, WKWebViewConfiguration configuration) : base(frame)
        {
        }

        public IWKNavigationDelegate NavigationDelegate { get; set; }

        /// <summary>The address of the page shown.</summary>
        public NSUrl Url { get; private set; }

        public bool IsLoading { get; private set; }

        /// <summary>
        /// Navigates to the request: the delegate is asked whether to (webView:decidePolicyForNavigationAction:decisionHandler:)
        /// and, if allowed, the page becomes the one shown and the delegate hears it finished (webView:didFinishNavigation:).
        /// </summary>
        public WKNavigation LoadRequest(NSUrlRequest request) => Navigate(request, WKNavigationType.Other);

        /// <summary>Done by the host or a test: a link to the URL is tapped in the page.</summary>
        public WKNavigation TapLink(NSUrl url) => Navigate(new NSUrlRequest(url), WKNavigationType.LinkActivated);

        private WKNavigation Navigate(NSUrlRequest request, WKNavigationType type)
        {
            var policy = WKNavigationActionPolicy.Allow;
            Action<WKNavigationActionPolicy> decide = decision => policy = decision;
            Runtime.Send(NavigationDelegate, "webView:decidePolicyForNavigationAction:decisionHandler:", this, new WKNavigationAction(request, type), decide);
            if (policy != WKNavigationActionPolicy.Allow)
                return null;
            var navigation = new WKNavigation();
            IsLoading = true;
            Url = request.Url;
            IsLoading = false;
            Runtime.Send(NavigationDelegate, "webView:didFinishNavigation:", this, navigation);
            return navigation;
        }
    }

    public class WKWebViewConfiguration : NSObject
    {
    }
}
