/*
 * Backs a web view of the Init web content and bridges messages between that content and the app.
 * Initialize copies the navigation parameter. Appearing subscribes to connectivity changes and may
 * request camera permission, and disappearing unsubscribes. Messages posted by the web content
 * arrive as JSON through ProcessInitMessage and trigger card caching, logout, closing or a token
 * refresh. Delegates assigned from outside (ClearWebViewCache, AuthenticateInit, NavigateInitBack)
 * let this class call back into whoever set them. Back navigation first tries NavigateInitBack
 * when online and closes the view otherwise.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using SytaRio.Core.Common;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.ViewModels
{
    public class InitBaseViewModel : BaseViewModel
    {
        private Func<MvxViewModel, object, Task> _onLoggedOut;
        private readonly IConnectivityService _connectivityService = MvvmCross.Mvx.IoCProvider.Resolve<IConnectivityService>();
        private readonly IBarcodeService _barcodeService = MvvmCross.Mvx.IoCProvider.Resolve<IBarcodeService>();
        private readonly IPermissionService _permissionService = MvvmCross.Mvx.IoCProvider.Resolve<IPermissionService>();

        public class Parameter
        {
            public bool WithInitAuthentication { get; set; }
            public bool RequestsCameraPermission { get; set; }
            public string Title { get; set; }
            public string Url { get; set; }
            [JsonIgnore]
            public Func<MvxViewModel, object, Task> OnLoggedOut { get; set; }
        }

        public bool WithInitAuthentication { get; set; }
        public bool RequestsCameraPermission { get; set; }
        public bool IsOnline => _connectivityService.IsOnline;
        public string Title { get; set; }
        public string Url { get; set; }
        public string MainActionTitle => null; // It is better not to show the "Close" button
        /// <summary>
        /// Joins the access and refresh tokens with a semicolon after "auth=", so tokens a and b
        /// produce window.postMessage('auth=a;b').
        /// </summary>
        public string AuthenticationScript => $"window.postMessage('auth={LoginService.AccessToken};{LoginService.RefreshToken}');";
        public string NavigateBackScript => $"window.postMessage('ionicGoBack');";

        public MvxAsyncCommand<string> ProcessInitMessage { get; }

        public Func<Task> ClearWebViewCache { get; set; }
        public Func<Task> AuthenticateInit { get; set; }
        public Func<Task<bool>> NavigateInitBack { get; set; }

        public InitBaseViewModel()
        {
            ProcessInitMessage = new MvxAsyncCommand<string>(OnProcessInitMessage);
            // Replaces the base NavigateBack so that back actions go through OnNavigateBack
            // instead.
            NavigateBack = new MvxAsyncCommand(OnNavigateBack);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var parameter = GetParameter<Parameter>();
            WithInitAuthentication = parameter.WithInitAuthentication;
            RequestsCameraPermission = parameter.RequestsCameraPermission;
            // A null title falls back to the brand company name constant.
            Title = parameter.Title ?? SytaRio.Core.Common.Constants.AppBrand.CompanyName;
            Url = parameter.Url;
            _onLoggedOut = parameter.OnLoggedOut;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Removing the handler before adding it keeps exactly one subscription when
            // ViewAppeared fires repeatedly.
            Connectivity.ConnectivityChanged -= OnConnectivityChanged;
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
            // Connectivity may have changed while the view was hidden, so IsOnline is re-raised.
            RaisePropertyChanged(() => IsOnline);
            // The task is not awaited; EnsureCameraPermission catches and logs its own exceptions.
            _ = EnsureCameraPermission();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            Connectivity.ConnectivityChanged -= OnConnectivityChanged;
        }

        private async Task EnsureCameraPermission()
        {
            if (!RequestsCameraPermission)
                return;

            try
            {
                var status = await _permissionService.CheckAsync(AppPermissionType.Camera);

                // A permission request is made only when the status is NotDetermined; any other
                // status, including a denial, is left as it is.
                if (status == AppPermissionStatus.NotDetermined)
                    await _permissionService.RequestAsync(AppPermissionType.Camera);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to request camera permission for InitWebView.");
            }
        }

        public bool IsExternalLink(string url)
        {
            // A URL is external unless it contains the Init web URL, compared case-insensitively;
            // a null URL also counts as external, because null != true.
            return url?.Contains(SytaRio.Core.Common.Constants.Init.WebUrl, StringComparison.CurrentCultureIgnoreCase) != true;
        }

        protected async Task OnProcessInitMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            // Invalid JSON is not caught here and propagates out of the command.
            var initMessage = JsonConvert.DeserializeObject<InitMessage>(message);

            if (initMessage == null)
                return;

            // Command and destination strings are compared exactly and case-sensitively.
            if (initMessage.Command == "virtualCardCreated")
            {
                await _barcodeService.CacheVirtualCards();
            }
            else if (initMessage.Command == "accountTerminated" || initMessage.Destination == "signIn")
            {
                // This branch runs for the accountTerminated command or for any message whose
                // destination is signIn. The steps run in order: log out, clear the cache, close
                // the view, then call the logged-out callback.
                Logger.LogAuthentication($"{initMessage.Command} command received from Init with {initMessage.Destination} destination. The user will be logged out.", nameof(OnProcessInitMessage));

                // The user was logged out
                await LoginService.LogOut();

                // Notify Core about it (used to clear web view cache for sign-out)
                if (ClearWebViewCache != null)
                    await ClearWebViewCache();

                // Close the init view
                if (CloseCommand.CanExecute())
                    await CloseCommand.ExecuteAsync();

                // Generic action
                if (_onLoggedOut != null)
                    await _onLoggedOut(this, null);
            }
            else if (initMessage.Command == "closeScreen")
            {
                // Closing is skipped when CloseCommand cannot execute.
                if (CloseCommand.CanExecute())
                    await CloseCommand.ExecuteAsync();
            }
            else if (initMessage.Command == "refreshToken")
            {
                // The web content has lost the original tokens and we need to re-authenticate init
                Logger.LogAuthentication($"{initMessage.Command} command received from Init.", nameof(OnProcessInitMessage));

                // Refresh current tokens
                var status = await LoginService.RefreshTokens();
                // AuthenticateInit runs only when the refresh status counts as successful and a
                // delegate has been assigned; otherwise the reason is logged.
                if (Services.LoginService.IsRefreshSuccessful(status) && AuthenticateInit != null)
                {
                    // Notify Core to refresh tokens again, so the init web content will get the new ones
                    await AuthenticateInit();
                }
                else
                {
                    Logger.LogAuthentication($"AuthenticateInit was not called due to status {status} and AuthenticateInit is {(AuthenticateInit == null ? "null" : "not null")}.", nameof(OnProcessInitMessage));
                }
            }
        }

        protected virtual async Task OnNavigateBack()
        {
            try
            {
                // When offline, web history is skipped and the view closes. When online, a false
                // result from NavigateInitBack also closes it. If NavigateInitBack is null, the
                // call throws, and the catch closes the view.
                var result = IsOnline;
                if (result)
                    result = await NavigateInitBack();

                if (!result)
                    await NavigationService.Close(this, CancellationToken.None);
            }
            catch
            {
                // Any failure during back navigation closes the view, so the user is never left
                // unable to leave.
                await NavigationService.Close(this, CancellationToken.None);
            }
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Re-raises IsOnline so bindings read the connectivity service again.
            RaisePropertyChanged(() => IsOnline);
        }
    }
}
