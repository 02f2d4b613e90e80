/*
 * Shows a view-model-supplied URL in a WebView under a toolbar with an up arrow, with a loading
 * indicator covering only the first page load. A custom web view client reports page completion,
 * errors and navigation requests back to this activity. Links the view model classifies as
 * external or actions go to other apps through a view intent instead of loading in place.
 */
using Android.OS;
using Android.Webkit;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class WebBrowserView : BaseActivity<WebBrowserViewModel>
    {
        [BindView(Resource.Id.toolbar)]
        private Toolbar _toolbar;

        [BindView(Resource.Id.webView)]
        private WebView _webView;

        /// <summary>
        /// Cleared after the first finished page so later navigations never touch the indicator.
        /// </summary>
        private bool _initialLoading = true;

        protected override bool HasLoadingIndicator => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.webBrowserView);
            // Fills the BindView fields; must run after SetContentView and before SetToolbar reads
            // _toolbar.
            Cheeseknife.Bind(this);

            SetToolbar();
            ShowLoadingIndicator(true);

            _webView.Settings.JavaScriptEnabled = true;
            var viewClient = new ActionWebViewClient();
            viewClient.OnPageFinishedAction += OnPageFinished;
            viewClient.OnReceivedErrorAction += OnReceivedError;
            viewClient.OnShouldOverrideUrlLoadingAction += ShouldOverrideUrlLoading;
            _webView.SetWebViewClient(viewClient);
            _webView.LoadUrl(ViewModel.Url);

            var set = this.CreateBindingSet<WebBrowserView, WebBrowserViewModel>();
            // Read once; later title changes in the view model do not update the screen.
            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
            set.Apply();
        }

        private void SetToolbar()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        private void ShowLoadingIndicator(bool show)
        {
            LoadingIndicator.Visibility = show ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        private void OnPageFinished(WebView view, string url)
        {
            if (_initialLoading)
            {
                _initialLoading = false;
                ShowLoadingIndicator(false);
            }
        }

        private void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            // Hides the indicator on any error, even before the first page finishes, so it cannot
            // stay up.
            ShowLoadingIndicator(false);
        }

        private bool? ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var uri = request.Url;
            // A link the view model flags opens in another app and returns true so the web view
            // does not load it, even when no app handles it; other links return null, leaving the
            // choice to the client.
            if (ViewModel.IsExternalLinkOrAction(uri.ToString()))
            {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, request.Url);
                try
                {
                    StartActivity(intent);
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    // No installed app handles this link; stay on the current page.
                }
                return true;
            }
            return null;
        }
    }
}
