/*
 * Backs the account screen. It exposes localized labels, the signed-in user's name and email from
 * settings, and commands that either open an in-app authenticated web view or hand a link to the
 * web navigator service. Every menu action first records a menu-item click with its title and
 * target URL. Log-out asks for confirmation, signs out, clears cached web content and leaves the
 * screen. A web view opened from here that reports a log-out triggers the same back navigation and
 * switches the tab selection to the fare tab.
 */
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels
{
    public class AccountViewModel : InitBaseViewModel
    {
        /// <summary>
        /// Opened through the web navigator service rather than the authenticated in-app web view,
        /// with a language parameter appended by OpenUrl.
        /// </summary>
        public const string NotificationsUrl = "https://fares.transitagency.example/en/customers/my-cards/profile-settings/";

        #region Binding

        public string Title => AppStrings.AccountViewTitle;
        public string SecondaryActionTitle => AppStrings.AccountViewGetHelp;
        public string AccountDetails => AppStrings.AccountViewAccountDetails;
        /// <summary>
        /// Read from settings on each get; this class raises no change notification for it, so the
        /// bound value is whatever settings hold when the view reads it.
        /// </summary>
        public string FullName => SettingsService.Settings.UserFullName;
        public string Email => SettingsService.Settings.UserEmail;
        public string SecurityOptions => AppStrings.AccountViewSecurityOptions;
        public string ChangePassword => AppStrings.AccountViewChangePassword;
        public string SecurityQuestions => AppStrings.AccountViewSecurityQuestions;
        public string Notifications => AppStrings.AccountViewNotifications;
        public string LogOutLabel => AppStrings.LogOut;
        public string DeleteAccount => AppStrings.AccountViewDeleteAccount;

        public MvxAsyncCommand LogOut { get; }
        public MvxAsyncCommand ShowHelp { get; }
        public MvxAsyncCommand ShowAccount { get; }
        public MvxAsyncCommand ShowChangePassword { get; }
        public MvxAsyncCommand ShowSecurityQuestions { get; }
        public MvxAsyncCommand ShowNotifications { get; }
        public MvxAsyncCommand ShowDeleteAccount { get; }

        #endregion

        private readonly IWebNavigatorService _webService = Mvx.IoCProvider.Resolve<IWebNavigatorService>();

        public AccountViewModel()
        {
            // LogOut and ShowHelp keep the default non-concurrent behaviour, so they cannot run
            // again while a previous run is still awaiting; the other navigation commands allow
            // overlapping runs.
            LogOut = new MvxAsyncCommand(OnLogOut);
            ShowHelp = new MvxAsyncCommand(OnShowHelp);
            ShowAccount = new MvxAsyncCommand(OnShowAccount, allowConcurrentExecutions: true);
            ShowChangePassword = new MvxAsyncCommand(OnShowChangePassword, allowConcurrentExecutions: true);
            ShowSecurityQuestions = new MvxAsyncCommand(OnShowSecurityQuestions, allowConcurrentExecutions: true);
            ShowNotifications = new MvxAsyncCommand(OnShowNotifications, allowConcurrentExecutions: true);
            ShowDeleteAccount = new MvxAsyncCommand(OnShowDeleteAccount, allowConcurrentExecutions: true);
        }

        private async Task OnLogOut()
        {
            TrackMenuItemClick(LogOutLabel, "In app. OnLogOut");
            // The click is tracked before the prompt, and if the user cancels the confirmation
            // nothing else happens, not even navigation.
            if (await DialogService.Confirm(AppStrings.LogOutMessage, AppStrings.LogOutTitle, AppStrings.LogOut))
            {
                await LoginService.LogOut();
                // ClearWebViewCache is an optional delegate; it runs only after
                // LoginService.LogOut has completed, and back navigation waits for both.
                if (ClearWebViewCache != null)
                {
                    await ClearWebViewCache();
                }

                if (NavigateBack.CanExecute())
                {
                    await NavigateBack.ExecuteAsync();
                }
            }
        }

        private void TrackMenuItemClick(string menuItemName, string menuItemValue)
        {
            FirebaseService.TrackMenuItemClick(menuItemName, menuItemValue);
        }

        private async Task ShowInitWebViewModel(string title, string url, bool requestsCameraPermission = false)
        {
            TrackMenuItemClick(title, url);
            // Every page opened here requests init authentication and passes OnWebViewLoggedOut,
            // so a log-out inside the web page brings control back to this view model.
            await ShowViewModel<InitWebViewModel>(new Parameter
            {
                WithInitAuthentication = true,
                RequestsCameraPermission = requestsCameraPermission,
                Url = url,
                Title = title,
                OnLoggedOut = OnWebViewLoggedOut
            });
        }

        private async Task OpenUrl(string title, string targetUrl)
        {
            // The language is added before tracking, so the tracked value is the exact URL that is
            // opened.
            targetUrl = CultureManager.AppendLanguageParameterToUrl(targetUrl);
            TrackMenuItemClick(title, targetUrl);
            await _webService.Navigate(targetUrl, null);
        }

        private async Task OnShowHelp()
        {
            // Only the help page asks for camera permission.
            await ShowInitWebViewModel(AppStrings.AccountViewGetHelp, Common.Constants.Init.FeedbackUrl, true);
        }

        private async Task OnShowAccount()
        {
            await ShowInitWebViewModel(AccountDetails, Common.Constants.Init.AccountUrl);
        }

        private async Task OnShowChangePassword()
        {
            await ShowInitWebViewModel(ChangePassword, Common.Constants.Init.ChangePasswordUrl);
        }

        private async Task OnShowSecurityQuestions()
        {
            await ShowInitWebViewModel(SecurityQuestions, Common.Constants.Init.SecurityQuestionsUrl);
        }

        private async Task OnShowNotifications()
        {
            await OpenUrl(Notifications, NotificationsUrl);
        }

        private async Task OnShowDeleteAccount()
        {
            await ShowInitWebViewModel(DeleteAccount, Common.Constants.Init.DeleteAccountUrl);
        }

        private async Task OnWebViewLoggedOut(MvvmCross.ViewModels.MvxViewModel sender, object eventArgs)
        {
            if (NavigateBack.CanExecute())
            {
                await NavigateBack.ExecuteAsync();
            }

            // The fare tab index is written to DataService only after back navigation has
            // finished.
            DataService.SelectedTabIndex = TabsViewModel.FareViewIndex;
        }
    }
}
