/*
 * Hosts a WebView that loads the view model's Url, either through Init authentication or Init
 * cookies, and links the page to native code through two JavaScript bridges. The view model drives
 * the page through three delegates assigned in OnCreate: running the authentication script,
 * navigating back inside the page, and wiping cookies and web storage. The web-view client
 * callbacks set _initialLoading and _didReceiveError, and both back navigation and the IsOnline
 * setter read them. File-upload requests from the page open a chooser activity, and the picked
 * files return through OnActivityResult.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Binding;
using MobileVario.Android.JSBridge;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SytaRio.Droid.Views;

public class InitWebView : BaseActivity<InitWebViewModel>
{
    public InitWebView()
    {
    }

    /// <summary>
    /// Starts as true, so the first OnlineView binding that pushes true does not start a second
    /// load on top of the one in ConfigureWebView.
    /// </summary>
    bool _isOnline = true;
    /// <summary>
    /// Stays true until the first page finishes, which blocks in-page back navigation and decides
    /// whether a reload shows the loading indicator.
    /// </summary>
    bool _initialLoading = true;
    bool _didReceiveError;
    /// <summary>
    /// The pending upload callback from the page. At most one is kept, and it is cleared once it
    /// has been answered.
    /// </summary>
    IValueCallback _filePathCallback;

    const string _messageHandlerName = "AndroidNativeHandler";
    const int FileChooserRequestCode = 100;

    [BindView(Resource.Id.toolbar)]
    Toolbar _toolbar;

    [BindView(Resource.Id.contentView)]
    FrameLayout _contentView;

    [BindView(Resource.Id.webView)]
    WebView _webView;

    public OfflineView OfflineView { get; private set; }

    protected override bool HasLoadingIndicator => true;

    protected override bool HandleBackPressed => true;

    public bool IsOnline
    {
        get { return _isOnline; }
        // Only a change from offline to online reloads the page. Repeated true values do nothing
        // except update OfflineView, and any false value hides the loading indicator.
        set
        {
            if (value == true)
            {
                if (!_isOnline)
                {
                    // Only show loading if it's the first time the web is loading
                    if (_initialLoading)
                    {
                        ShowLoadingIndicator(true);
                    }

                    // If we are back online reload the webview
                    LoadUrl();
                }
            }
            else
            {
                ShowLoadingIndicator(false);
            }

            // OfflineView must already exist when this runs, which is why OnCreate creates it
            // before applying the IsOnline binding.
            OfflineView.IsOnline = value;

            _isOnline = value;
        }
    }

    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        // The delegates are assigned before the layout is built, so the view model can call back
        // into this activity from the start.
        ViewModel.AuthenticateInit = OnAuthenticateInit;
        ViewModel.NavigateInitBack = OnNavigateInitBack;
        ViewModel.ClearWebViewCache = OnClearWebViewCache;

        SetContentView(Resource.Layout.init_webview);
        Cheeseknife.Bind(this);

        SetToolbar();

        // The indicator is shown before ConfigureWebView starts the first load, and OnPageFinished
        // or OnReceivedError hides it again.
        ShowLoadingIndicator(true);

        ConfigureWebView();

        OfflineView = new OfflineView(this, _contentView);

        var bindingSet = this.CreateBindingSet<InitWebView, InitWebViewModel>();
        bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
        bindingSet.Bind(this).For(v => v.IsOnline).To(vm => vm.IsOnline).OneWay();
        bindingSet.Apply();
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        HideSoftKeyboard(this);

        if (item.ItemId == Android.Resource.Id.Home && ViewModel.NavigateBack.CanExecute())
        {
            ViewModel.NavigateBack.Execute();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    void SetToolbar()
    {
        SetSupportActionBar(_toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
    }
    #region Montage

    /// <summary>
    /// Runs the view model's authentication script in the page and finishes only after the WebView
    /// reports that evaluation is done. The script's result is ignored.
    /// </summary>
    async Task OnAuthenticateInit()
    {
        Logger.LogAuthentication("The auth message is going to be sent to Init.");

        var completionSource = new TaskCompletionSource();

        // WebView calls have to run on the main thread, so evaluation is dispatched there while
        // this method waits on the completion source.
        await MainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
        {
            _webView.EvaluateJavascript(ViewModel.AuthenticationScript, new ValueCallback(result =>
            {
                completionSource.TrySetResult();
            }));
        });

        await completionSource.Task;

        Logger.LogAuthentication("The auth message has been sent to Init.");
    }

    /// <summary>
    /// Returns false without touching the page when the page has not loaded, has no URL, or hit a
    /// main-frame error. Otherwise it runs the in-page back script and returns true once evaluation
    /// completes.
    /// </summary>
    async Task<bool> OnNavigateInitBack()
    {
        // We ignore the back command when we are loading the page or we received an error on the main document.
        if (_initialLoading || string.IsNullOrEmpty(_webView.Url) || _didReceiveError)
        {
            ShowLoadingIndicator(false);

            return false;
        }

        var backCompletionSource = new TaskCompletionSource<bool>();
        _webView.EvaluateJavascript(ViewModel.NavigateBackScript, new ValueCallback(result =>
        {
            backCompletionSource.TrySetResult(true);
        }));

        return await backCompletionSource.Task;
    }

    /// <summary>
    /// Removes all cookies, flushes the cookie store, and deletes DOM and web storage. The work
    /// happens synchronously, so an already finished task is returned.
    /// </summary>
    Task OnClearWebViewCache()
    {
        CookieManager.Instance.RemoveAllCookies(null);
        CookieManager.Instance.Flush();

        WebStorage.Instance.DeleteAllData();

        return Task.CompletedTask;
    }

    void ConfigureWebView()
    {
        // JavaScript and DOM storage have to be enabled for the page scripts and the bridges to
        // work.
        _webView.Settings.JavaScriptEnabled = true;
        _webView.Settings.DomStorageEnabled = true;
        _webView.Settings.CacheMode = CacheModes.NoCache;
        _webView.EnableGooglePay();

        var webViewClient = new ActionWebViewClient();
        webViewClient.OnPageFinishedAction += OnPageFinished;
        webViewClient.OnReceivedErrorAction += OnReceivedError;
        webViewClient.OnShouldOverrideUrlLoadingAction += OnShouldOverrideUrlLoading;
        _webView.SetWebViewClient(webViewClient);

        _webView.SetWebChromeClient(new ActionWebChromeClient
        {
            OnShowFileChooserAction = OnShowFileChooser
        });

        // Both bridges are registered before LoadUrl, because injected objects only become visible
        // to pages loaded after registration.
        _webView.AddJavascriptInterface(new InitBridge(DidReceiveScriptMessage), _messageHandlerName);
        _webView.AddJavascriptInterface(new MobileVarioSdkJsBridge(this), "MOBILEvarioSdk");

        LoadUrl();
    }

    void ShowLoadingIndicator(bool show)
    {
        LoadingIndicator.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>
    /// The load is started on a background task and not awaited, so OnCreate returns right away.
    /// ViewModel.WithInitAuthentication decides which loader is used.
    /// </summary>
    void LoadUrl()
    {
        if (ViewModel.WithInitAuthentication)
            Task.Run(async () => await _webView.LoadWithInitAuth(ViewModel.Url));
        else
            Task.Run(async () => await _webView.LoadWithInitCookies(ViewModel.Url));
    }

    /// <summary>
    /// Only the first finished page clears _initialLoading and hides the indicator. Later
    /// navigations leave both alone.
    /// </summary>
    void OnPageFinished(WebView view, string url)
    {
        if (_initialLoading)
        {
            _initialLoading = false;
            ShowLoadingIndicator(false);
        }
    }

    void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
    {
        // Errors from subresources or iframes are ignored. Only a failure of the main document
        // marks the page as errored.
        if (request == null || !request.IsForMainFrame)
            return;

        ShowLoadingIndicator(false);
        _didReceiveError = true;
    }

    bool? OnShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
    {
        var url = request.Url;

        // An external link is handed to another app through ACTION_VIEW. Returning true keeps the
        // WebView from loading it, even when no app can open it.
        if (ViewModel.IsExternalLink(url?.ToString()))
        {
            var intent = new Intent(Intent.ActionView, url);

            try
            {
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                // No installed app handles this link; stay on the current page.
            }
            return true;
        }

        // Null leaves the decision to ActionWebViewClient's default handling.
        return null;
    }

    /// <summary>
    /// Called from InitBridge on the JavaScript bridge thread. The command runs on a background
    /// task and is not awaited, and messages the command rejects are dropped.
    /// </summary>
    void DidReceiveScriptMessage(string message)
    {
        if (ViewModel.ProcessInitMessage.CanExecute(message))
            Task.Run(async () => await ViewModel.ProcessInitMessage.ExecuteAsync(message));
    }

    bool? OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
    {
        // A callback that is still pending is answered with null first, because WebView expects
        // every chooser callback to receive a value.
        _filePathCallback?.OnReceiveValue(null);
        _filePathCallback = filePathCallback;

        try
        {
            var intent = fileChooserParams.CreateIntent();
            StartActivityForResult(intent, FileChooserRequestCode);
            // True tells WebView that the callback will be answered later in OnActivityResult.
            return true;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to launch file chooser.");
            _filePathCallback = null;
            // On failure the callback is dropped and false is returned, so WebView handles the
            // request itself.
            return false;
        }
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        if (requestCode != FileChooserRequestCode || _filePathCallback == null)
            return;

        // ParseResult turns the result code and intent into the URI array the page expects. For a
        // cancelled pick it gives null, which the page treats as no selection.
        var results = WebChromeClient.FileChooserParams.ParseResult((int)resultCode, data);
        _filePathCallback.OnReceiveValue(results);
        _filePathCallback = null;
    }

    #endregion
}
