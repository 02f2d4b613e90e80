/*
 * Shows the fare card web page inside a tab, loading it only while the device is online and the
 * user is authenticated. The IsOnline and IsAuthenticated setters are bound one-way to the view
 * model and load the page on a change from false to true, tracked through _isOnline,
 * _isAuthenticated and _initialLoading. Web view client callbacks end the initial loading state on
 * the first finished page and record main-frame errors. The view model reaches into the page
 * through the AuthenticateInit and NavigateInitBack delegates, which run scripts and await their
 * callbacks, and messages posted by the page arrive through a JavaScript interface and go to
 * ProcessInitMessage.
 */
namespace SytaRio.Droid.Views
{
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(TabsViewModel),
        FragmentContentId = Resource.Id.main_content,
        Tag = nameof(TicketViewModel))]
    public class TicketView : BaseFragment<TicketViewModel>
    {
        #region Layout

        [BindView(Resource.Id.content)]
        private FrameLayout _contentView;

        [BindView(Resource.Id.web_view)]
        private WebView _webView;

        #endregion

        #region Fields

        /// <summary>
        /// Starts true, so a first bound value of true loads nothing here; only a later change from
        /// offline to online calls LoadUrl.
        /// </summary>
        private bool _isOnline = true;
        private bool _isAuthenticated;
        /// <summary>
        /// True until the first page finishes loading and set again on sign-out; it decides whether
        /// the loading indicator appears and blocks OnNavigateInitBack and LoadUrlIfAllowed.
        /// </summary>
        private bool _initialLoading = true;
        /// <summary>
        /// Set by a main-frame load error; makes OnNavigateInitBack report false.
        /// </summary>
        private bool _didReceiveError;

        #endregion

        #region Constants

        /// <summary>
        /// Name under which page script sees the InitBridge object.
        /// </summary>
        private const string _messageHandlerName = "AndroidNativeHandler";

        #endregion
        #region Properties

        protected override bool HasLoadingIndicator => true;

        protected override bool HasBarcodeButton => true;

        protected override bool HandleBackPressed => true;
        
        protected override int LayoutResourceId => Resource.Layout.view_ticket;

        /// <summary>
        /// Gets the offline view.
        /// </summary>
        public OfflineView OfflineView { get; private set; }

        /// <summary>
        /// Gets or sets flag indicating whether client device's network is on-line.
        /// </summary>
        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                // Coming back online reloads the page, with the indicator shown only during
                // initial loading; going offline hides it, and OfflineView receives every value,
                // including repeats.
                if (value)
                {
                    if (!_isOnline)
                    {
                        if (_initialLoading)
                        {
                            ShowLoadingIndicator(true);
                        }

                        LoadUrl();
                    }
                }
                else
                {
                    ShowLoadingIndicator(false);
                }

                OfflineView.IsOnline = value;

                _isOnline = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indicating whether user is authenticated.
        /// </summary>
        public bool IsAuthenticated
        {
            // The getter reads the login service directly, while _isAuthenticated only remembers
            // the last set value to detect transitions.
            get => ViewModel.LoginService.IsAuthenticated;
            set
            {
                if (value)
                {
                    if (!_isAuthenticated)
                    {
                        // LoadUrl runs even when offline; only the indicator depends on being
                        // online.
                        ShowLoadingIndicator(IsOnline && _initialLoading);

                        LoadUrl();
                    }
                }
                else
                {
                    // Signing out makes the next successful load count as initial again, with the
                    // indicator and back-navigation rules that go with it.
                    _initialLoading = true;

                    ShowLoadingIndicator(false);
                }

                _isAuthenticated = value;
            }
        }
        
        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The delegates let the view model run scripts in this view's web view.
            ViewModel.AuthenticateInit = OnAuthenticateInit;
            ViewModel.NavigateInitBack = OnNavigateInitBack;

            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Runs after base.OnCreateView has produced the view, since configuration uses the web
            // view field.
            ConfigureWebView();

            OfflineView = new OfflineView(Activity, _contentView);

            var set = this.CreateBindingSet<TicketView, TicketViewModel>();

            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
            // Applying the set pushes the view model's current values into the setters, which can
            // trigger the first load.
            set.Bind(this).For(v => v.IsOnline).To(vm => vm.IsOnline).OneWay();
            set.Bind(this).For(v => v.IsAuthenticated).To(vm => vm.LoginService.IsAuthenticated).OneWay();

            set.Apply();

            return view;
        }

        protected override bool TryHandleBack()
        {
            // Back defers to the base handler only when authenticated and the page is off both
            // root URLs; on FareCardUrl or URpassUrl nothing is handled here.
            if (IsAuthenticated && _webView.Url != ViewModel.FareCardUrl && _webView.Url != ViewModel.URpassUrl)
            {
                return base.TryHandleBack();
            }

            return false;
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            switch (tip.TipType)
            {
                case TipType.TicketView:
                    // This view's own tip is reported as not showable.
                    return TipHandlerResult.CannotShow;
            }

            return await base.HandleTip(tip);
        }

        /// <summary>
        /// Authenticates the init application.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task OnAuthenticateInit()
        {
            Logger.LogAuthentication("The auth message is going to be sent to Init.",
                nameof(OnAuthenticateInit));

            // The script callback completes this source, so the method returns only after the page
            // has evaluated the authentication script.
            var completionSource = new TaskCompletionSource();

            // Android WebView methods must be called on the main thread.
            await MainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                _webView.EvaluateJavascript(ViewModel.AuthenticationScript, new ValueCallback(result =>
                {
                    completionSource.TrySetResult();
                }));
            });

            await completionSource.Task;

            Logger.LogAuthentication("The auth message has been sent to Init.",
                nameof(OnAuthenticateInit));
        }

        /// <summary>
        /// Navigates back within Init app.
        /// </summary>
        /// <returns>Task flag indicating whether back navigation is allowed.</returns>
        private async Task<bool> OnNavigateInitBack()
        {
            // Back inside the page is refused before the first page finishes, without a URL, or
            // after a main-frame error, and the indicator is hidden.
            if (_initialLoading || string.IsNullOrEmpty(_webView.Url) || _didReceiveError)
            {
                ShowLoadingIndicator(false);

                return false;
            }
            
            var backCompletionSource = new TaskCompletionSource<bool>();

            // The script's result is ignored; the task yields true once its callback fires.
            _webView.EvaluateJavascript(ViewModel.NavigateBackScript, new ValueCallback(result =>
            {
                backCompletionSource.TrySetResult(true);
            }));

            return await backCompletionSource.Task;
        }

        /// <summary>
        /// Configures the web view.
        /// </summary>
        private void ConfigureWebView()
        {
            // JavaScript and DOM storage are needed for the page and its bridges; NoCache makes
            // every load go to the network.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.CacheMode = CacheModes.NoCache;

            _webView.EnableGooglePay();

            var client = new ActionWebViewClient();

            client.OnPageFinishedAction += OnPageFinished;
            client.OnReceivedErrorAction += OnReceivedError;
            client.OnShouldOverrideUrlLoadingAction += OnShouldOverrideUrlLoading;

            _webView.SetWebViewClient(client);
                 
            // The first interface routes page messages to DidReceiveScriptMessage; a second
            // exposes another bridge under its own name.
            _webView.AddJavascriptInterface(new InitBridge(DidReceiveScriptMessage), _messageHandlerName);
            _webView.AddJavascriptInterface(new MobileVario.Android.JSBridge.MobileVarioSdkJsBridge(Activity), "MOBILEvarioSdk");
        }

        private void ShowLoadingIndicator(bool show)
        {
            // Gone also removes the indicator from layout.
            LoadingIndicator.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        private void LoadUrl()
        {
            // Started and not awaited; the load with authentication runs on the thread pool.
            Task.Run(async () => await _webView.LoadWithInitAuth(ViewModel.FareCardUrl));
        }

        public void LoadUrlIfAllowed()
        {
            // Reloads only after the first page has finished, and only while online and
            // authenticated.
            if (IsOnline && IsAuthenticated && !_initialLoading)
            {
                LoadUrl();
            }
        }

        #region Web view client

        private void OnPageFinished(WebView view, string url)
        {
            // Only the first finished page ends initial loading; later navigations leave the
            // indicator alone.
            if (_initialLoading)
            {
                _initialLoading = false;

                ShowLoadingIndicator(false);
            }
        }

        private void OnReceivedError(WebView view, IWebResourceRequest? request, WebResourceError? error)
        {
            // Errors for sub-resources are ignored; only a main-frame failure hides the indicator
            // and blocks in-page back navigation.
            if (request == null || !request.IsForMainFrame)
                return;

            ShowLoadingIndicator(false);

            _didReceiveError = true;
        }

        private bool? OnShouldOverrideUrlLoading(WebView view, IWebResourceRequest? request)
        {
            var url = request.Url;

            // External links open through an ACTION_VIEW intent and return true so the web view
            // does not load them; otherwise null leaves the decision to the client.
            if (ViewModel.IsExternalLink(url?.ToString()))
            {
                var intent = new Intent(Intent.ActionView, url);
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

            return default;
        }

        #endregion

        #region JS Bridge

        private void DidReceiveScriptMessage(string message)
        {
            // Checked on the bridge callback's thread, then run on the thread pool without
            // awaiting.
            if (ViewModel.ProcessInitMessage.CanExecute(message))
            {
                Task.Run(async () => await ViewModel.ProcessInitMessage.ExecuteAsync(message));
            }
        }

        #endregion
    }
}
