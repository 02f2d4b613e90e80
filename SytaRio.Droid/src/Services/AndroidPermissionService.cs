/*
 * Answers permission checks and prompts for location, notifications and Bluetooth on Android,
 * mapping the platform's results onto AppPermissionStatus. CheckAsync and RequestAsync each
 * dispatch by type to a private helper. Check helpers ask the platform for the current state, and
 * request helpers show the system prompt and map its answer through MapStatus. Request helpers
 * record in the shared app settings that the user was asked, and check helpers read that flag to
 * tell a refusal (Denied) from a permission never asked for (NotDetermined). Notifications below
 * API 33 and Bluetooth below API 31 are reported as Granted without a platform call.
 */
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using SytaRio.Core;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Droid.Services
{
    public class AndroidPermissionService: IPermissionService
    {
        /// <summary>
        /// Resolved from the IoC container on every access, so each read of Settings and each Save
        /// goes through whatever instance is registered at that moment.
        /// </summary>
        private ISettingsService<AppSettings> SettingsService
            => Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

        /// <summary>
        /// Background is reported as granted and needs no prompt; any other type that is not listed
        /// reports NotDetermined.
        /// </summary>
        public async Task<AppPermissionStatus> CheckAsync(AppPermissionType permission)
        {
            switch (permission)
            {
                case AppPermissionType.Location:
                    // Location is the only check that awaits; the notification and Bluetooth
                    // checks return synchronously.
                    return await CheckLocationStatusAsync();

                case AppPermissionType.Notifications:
                    return CheckNotificationStatus();

                case AppPermissionType.Bluetooth:
                    return CheckBluetoothStatus();

                case AppPermissionType.Background:
                    return AppPermissionStatus.Granted;

                default:
                    return AppPermissionStatus.NotDetermined;
            }
        }

        /// <summary>
        /// Unlisted types are reported as Denied instead of NotDetermined so that callers stop
        /// asking for them.
        /// </summary>
        public async Task<AppPermissionStatus> RequestAsync(AppPermissionType permission)
        {
            switch (permission)
            {
                case AppPermissionType.Location:
                    return await RequestLocationAsync();

                case AppPermissionType.Notifications:
                    return await RequestNotificationsAsync();

                case AppPermissionType.Bluetooth:
                    return await RequestBluetoothAsync();

                case AppPermissionType.Background:
                    return AppPermissionStatus.Granted;

                default:
                    return AppPermissionStatus.Denied;
            }
        }

        /// <summary>
        /// A Granted platform status wins outright. Otherwise the persisted flag decides: Denied
        /// once a refused request has been recorded, NotDetermined before that.
        /// </summary>
        private async Task<AppPermissionStatus> CheckLocationStatusAsync()
        {
            var status = await Microsoft.Maui.ApplicationModel.Permissions
                .CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();

            if (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                return AppPermissionStatus.Granted;

            return SettingsService.Settings.LocationPermissionRequested
                ? AppPermissionStatus.Denied
                : AppPermissionStatus.NotDetermined;
        }

        private AppPermissionStatus CheckNotificationStatus()
        {
            // Below API level 33 the check returns Granted without querying the platform, since
            // the runtime notification permission only exists from API 33.
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
                return AppPermissionStatus.Granted;

            // Result blocks the calling thread until the platform check completes, which keeps
            // this helper synchronous.
            var status = Microsoft.Maui.ApplicationModel.Permissions
                .CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.PostNotifications>()
                .Result;

            if (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                return AppPermissionStatus.Granted;

            return SettingsService.Settings.NotificationPermissionRequested
                ? AppPermissionStatus.Denied
                : AppPermissionStatus.NotDetermined;
        }

        private AppPermissionStatus CheckBluetoothStatus()
        {
            // Below API level 31 Bluetooth is reported as Granted without a platform query; the
            // runtime Bluetooth permissions start at API 31.
            if ((int)Android.OS.Build.VERSION.SdkInt < 31)
                return AppPermissionStatus.Granted;

            var status = Microsoft.Maui.ApplicationModel.Permissions
                .CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Bluetooth>()
                .Result;

            if (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                return AppPermissionStatus.Granted;

            return SettingsService.Settings.BluetoothPermissionRequested
                ? AppPermissionStatus.Denied
                : AppPermissionStatus.NotDetermined;
        }

        /// <summary>
        /// The flag is set only when the result is not Granted. A location permission that was
        /// granted and later revoked therefore reads as NotDetermined, unless an earlier refusal
        /// was already recorded.
        /// </summary>
        private async Task<AppPermissionStatus> RequestLocationAsync()
        {
            var result = await Microsoft.Maui.ApplicationModel.Permissions
                .RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();

            if (result != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            {
                SettingsService.Settings.LocationPermissionRequested = true;
                SettingsService.Save();
            }

            return MapStatus(result);
        }

        /// <summary>
        /// Unlike location, the notification flag is written after every prompt, including a
        /// granted one.
        /// </summary>
        private async Task<AppPermissionStatus> RequestNotificationsAsync()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
                return AppPermissionStatus.Granted;

            var result = await Microsoft.Maui.ApplicationModel.Permissions
                .RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.PostNotifications>();

            // Saving persists the flag so later CheckNotificationStatus calls can report Denied
            // after a refusal.
            SettingsService.Settings.NotificationPermissionRequested = true;
            SettingsService.Save();

            return MapStatus(result);
        }

        private async Task<AppPermissionStatus> RequestBluetoothAsync()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 31)
                return AppPermissionStatus.Granted;

            var result = await Microsoft.Maui.ApplicationModel.Permissions
                .RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Bluetooth>();

            SettingsService.Settings.BluetoothPermissionRequested = true;
            SettingsService.Save();

            return MapStatus(result);
        }

        /// <summary>
        /// Every platform status other than Granted, such as Denied, Restricted or Unknown,
        /// collapses to Denied.
        /// </summary>
        private static AppPermissionStatus MapStatus(
    Microsoft.Maui.ApplicationModel.PermissionStatus status)
        {
            if (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                return AppPermissionStatus.Granted;

            return AppPermissionStatus.Denied;
        }    }
}
