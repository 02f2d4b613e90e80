/*
 * Checks and requests two runtime permissions, Bluetooth scanning and posting notifications, and
 * treats each as already granted on Android versions that have no such permission. The request
 * methods first check the current grant, then switch to the main thread and take the top activity
 * from MvvmCross. If Android says a rationale should be shown, they await an explanatory dialog
 * before calling RequestPermissions. The methods return once the request has been issued, not once
 * the user has answered; the answer is delivered to the activity's permission callback under the
 * request code for that permission.
 */
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using System.Threading.Tasks;

namespace SytaRio.Droid
{
    public static class PermissionsHelper
    {
        /// <summary>
        /// Request codes let the activity's permission callback tell which request a result belongs
        /// to.
        /// </summary>
        private const int BluetoothScanPermissionRequestCode = 35;
        private const int PostNotificationsPermissionRequestCode = 45;

        /// <summary>
        /// Resolved on every call through the MvvmCross IoC container, so the container must
        /// already be set up.
        /// </summary>
        private static ILogger GetLogger()
        {
            return Mvx.IoCProvider.Resolve<Microsoft.Extensions.Logging.ILoggerFactory>().CreateLogger(typeof(PermissionsHelper));
        }

        public static bool CheckBluetoothScanPermissionAndroid12()
        {
            // BluetoothScan is a runtime permission only from Android 12 (S); on older versions
            // the method reports it as granted.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                const string permission = Android.Manifest.Permission.BluetoothScan;
                var logger = GetLogger();
                logger.LogTrace($"CheckBluetoothScanPermissionAndroid12: BuildVersionCodes >= S");
                // The result is true only when the app currently holds BluetoothScan.
                var hasCoarsePermission = ContextCompat.CheckSelfPermission(Android.App.Application.Context, permission) == Android.Content.PM.Permission.Granted;
                logger.LogTrace($"{nameof(CheckBluetoothScanPermissionAndroid12)}: {hasCoarsePermission}");
                return hasCoarsePermission;
            }
            else
            {
                return true;
            }
        }

        public static async Task RequestBluetoothScanPermissionAndroid12Async()
        {
            var logger = GetLogger();
            // Below Android 12 the method returns without doing anything.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                logger.LogTrace($"RequestBluetoothScanPermissionAndroid12Async: BuildVersionCodes >= S");
                // An existing grant ends the method before any UI work is done.
                if (CheckBluetoothScanPermissionAndroid12())
                {
                    logger.LogTrace($"RequestBluetoothScanPermissionAndroid12Async: Granted");
                    return;
                }

                const string permission = Android.Manifest.Permission.BluetoothScan;
                // Permission prompts and dialogs need the UI thread, so the whole request runs
                // through the main-thread dispatcher and is awaited.
                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
                {
                    // Without a top activity nothing is requested and no error is raised.
                    var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>()?.Activity;
                    if (activity is not null)
                    {
                        // Android returns true here after the user has already declined once
                        // without choosing not to be asked again; on a first request no dialog is
                        // shown.
                        if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission))
                        {
                            var notificationsText = @"The app uses Bluetooth Beacons to detect precise locations of nearby bus stops. Please allow Nearby Devices.";

                            // Awaiting the dialog makes the system prompt appear only after the
                            // user has dismissed the explanation.
                            await Mvx.IoCProvider.Resolve<IDialogService>().Show(notificationsText, "Nearby Devices Access", "OK");
                        }

                        logger.LogTrace($"RequestBluetoothScanPermissionAndroid12Async: RequestPermissions");
                        // Results arrive in the activity's callback with request code 35; this
                        // method does not wait for them.
                        ActivityCompat.RequestPermissions(activity, new string[] { permission }, BluetoothScanPermissionRequestCode);
                    }
                });
            }
        }

        public static bool HasPostNotificationsPermission()
        {
            // Below Android 13 notifications need no runtime permission, so the method returns
            // true.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu)
            {
                // The build version is less than Android 13 (Tiramisu)
                return true;
            }
            const string permission = Android.Manifest.Permission.PostNotifications;
            return ContextCompat.CheckSelfPermission(Android.App.Application.Context, permission) == Android.Content.PM.Permission.Granted;
        }

        public static async Task RequestPostNotificationsPermission()
        {
            var logger = GetLogger();
            // Returns early both when the permission is held and when the OS version does not need
            // it.
            if (HasPostNotificationsPermission())
            {
                logger.LogTrace($"RequestPostNotificationsPermission: Permission is granted or not required");
                return;
            }

            const string permission = Android.Manifest.Permission.PostNotifications;
            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
            {
                var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>()?.Activity;
                // Without a top activity the request is skipped silently.
                if (activity is null)
                    return;

                if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission))
                {
                    var notificationsText = @"Notifications ensure you're promptly informed about any service interruptions, allowing you to stay updated and minimize disruptions to your travel experience. Please allow Notifications.";

                    await Mvx.IoCProvider.Resolve<IDialogService>().Show(notificationsText, "Notifications", "OK");
                }

                logger.LogTrace($"RequestPostNotificationsPermission: RequestPermissions");
                // The answer arrives in the activity's permission callback under request code 45.
                ActivityCompat.RequestPermissions(activity, new string[] { permission }, PostNotificationsPermissionRequestCode);
            });
        }
    }
}
