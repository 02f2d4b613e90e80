/*
 * Abstract push service that registers the device on a notification hub through the API once a
 * token arrives, and records the outcome in app settings. An installation id is created once and
 * kept in settings, so later registrations reuse it. In-app messages are shown as dialogs through
 * the main thread dispatcher. When a link comes with the message, the dialog offers to open it.
 */
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Base;
using System;
using System.Threading.Tasks;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Core
{
    public abstract class PushNotificationService : BasePushNotificationService
    {
        /// <summary>
        /// True only when AppBrand.IsFenbedex is true.
        /// </summary>
        public bool IsPushNotificationServiceEnabled => AppBrand.IsFenbedex;

        /// <summary>
        /// The base handling finishes before hub registration starts.
        /// </summary>
        public override async Task OnRegistered(string token)
        {
            await base.OnRegistered(token);
            await RegisterOnNotificationHub();
        }

        public async Task RegisterOnNotificationHub()
        {
            // Without a token the method returns before any settings are changed or saved.
            if (string.IsNullOrEmpty(PushToken))
            {
                Logger.LogTrace("Registration on Notification Hub is aborted due to the push token is empty.");
                return;
            }

            var apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();
            var settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
            // The id created here is persisted by the Save at the end, whatever the outcome.
            if (string.IsNullOrEmpty(settingsService.Settings.InstallationId))
            {
                settingsService.Settings.InstallationId = Guid.NewGuid().ToString();
            }

            string installationId = settingsService.Settings.InstallationId;
            string platform = Microsoft.Maui.Devices.DeviceInfo.Platform.ToString();
            // The tags are sent empty, and the same list is stored in the record.
            var tags = new List<string?>();
            // The bool returned through ProcessApiRequest decides which record is written.
            var success = await ApiHelpers.ProcessApiRequest<bool>(() =>
            {
                return apiService.RegisterOnNotificationHub(installationId, platform, PushToken, tags);
            });
            var registrationInfo = new NotificationHubRegistration
            {
                DateTimeUtc = DateTime.UtcNow,
                InstallationId = installationId,
                NotificationToken = PushToken,
                Tags = tags
            };

            // Each attempt replaces only one of the two records, so settings can hold an older
            // success next to a newer failure.
            if (success)
            {
                settingsService.Settings.SuccessfulRegistration = registrationInfo;
                Logger.LogTrace($"NotificationHub SuccessfulRegistration. InstallationId: {installationId}");
            }
            else
            {
                settingsService.Settings.FailedRegistration = registrationInfo;
                Logger.LogError($"NotificationHub FailedRegistration. Failed to register token. InstallationId: {installationId}");
            }
            settingsService.Save();
        }

        public void ProcessInAppNotification(string notificationMessage, string notificationWebUrl)
        {
            // The dispatcher call is not awaited, so this method returns before the dialog closes.
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
            {
                var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
                var title = string.Format(AppStrings.PushNotificationInAppTitle, AppBrand.ApplicationName);

                // A non-blank URL turns the alert into a confirm dialog, and the link opens only
                // if the user confirms.
                if (!string.IsNullOrWhiteSpace(notificationWebUrl))
                {
                    if (await dialogService.Confirm(notificationMessage,
                        title, AppStrings.PushNotificationOpenURL, AppStrings.Dismiss))
                    {
                        var webNavigatorService = Mvx.IoCProvider.Resolve<IWebNavigatorService>();
                        await webNavigatorService.Navigate(notificationWebUrl);
                    }
                }
                else
                {
                    await dialogService.Show(notificationMessage, title);
                }
            }, true);
        }

        /// <summary>
        /// Overrides the base behaviour with a trace entry only, leaving settings untouched.
        /// </summary>
        public override void Unregister()
        {
            Logger.LogTrace("Unregistered from notifications.");
        }
    }
}
