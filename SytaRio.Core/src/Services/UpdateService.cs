/*
 * Asks the API for the version status of the running app, sending the app id, app version,
 * platform and OS version, and shows a persistent dialog based on the answer. A discontinued app
 * gets a non-cancelable dialog whose button terminates the app. An update status gets a dialog
 * whose button opens the app details page; it is cancelable only when the update is recommended. A
 * NotFound response from the API is treated like a required update, and other failures are only
 * logged.
 */
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using SytaRio.Core.Localization;

namespace SytaRio.Core.Services;
/// <summary>
/// Used to check if we need an app update
/// </summary>
public class UpdateService : IUpdateService
{
    /// <summary>
    /// Dependencies are resolved from the MvvmCross container when the instance is created, so they
    /// must be registered before construction.
    /// </summary>
    private ILogger _logger = global::MvvmCross.Mvx
        .IoCProvider
        .Resolve<ILoggerFactory>()
        .CreateLogger(typeof(UpdateService));

    private IPlatformDetectionService _platformDetectionService = global::MvvmCross.Mvx.IoCProvider.Resolve<IPlatformDetectionService>();
    private ISytaRioApiService _apiService = global::MvvmCross.Mvx.IoCProvider.Resolve<ISytaRioApiService>();
    private IPersistentDialogService _persistentDialogService = global::MvvmCross.Mvx.IoCProvider.Resolve<IPersistentDialogService>();

    /// <summary>
    /// Check for update
    /// </summary>
    public async Task CheckForUpdate()
    {
        try
        {
            //Get app id
            var appId = _platformDetectionService.AppId;

            //Get current app version
            var versionName = Microsoft.Maui.ApplicationModel.AppInfo.Current.VersionString;

            //Get platform
            var platform = _platformDetectionService.Platform;

            //Get OS version
            var platformVersion = Microsoft.Maui.Devices.DeviceInfo.Current.VersionString;

            //Get current version info
            var versionInfo = await _apiService.GetVersionInfo(appId, versionName, platform, platformVersion);
            // Current and any status not listed here end without a dialog.
            switch (versionInfo.Status)
            {
                case VersionStatus.AppDiscontinued:
                    {
                        var title = versionInfo.Status.GetStringValue();
                        var discontinuedAppMessage = AppStrings.UpdatePopupAppDiscontinued;
                        // A non-empty server message wins over the localized default.
                        var msg = !string.IsNullOrEmpty(versionInfo.Message) ? versionInfo.Message : discontinuedAppMessage;
                        // The third argument is the cancelable flag, here false, so the only way
                        // out offered is closing the app.
                        await _persistentDialogService.Select(msg, title, false, OnTerminateApp, AppStrings.UpdatePopupCloseTheApp);
                    }
                    break;

                case VersionStatus.Current:
                    break;

                case VersionStatus.UpdateRecommended:
                case VersionStatus.UpdateRequired:
                    {
                        // Only UpdateRecommended is cancelable. UpdateRequired gives false and the
                        // required-update default message.
                        var isCancelable = versionInfo.Status == VersionStatus.UpdateRecommended;
                        var title = versionInfo.Status.GetStringValue();
                        var updateRecommendedMessage = isCancelable ? AppStrings.UpdatePopupRecommended : AppStrings.UpdatePopupRequired;
                        var msg = !string.IsNullOrEmpty(versionInfo.Message) ? versionInfo.Message : updateRecommendedMessage;
                        await _persistentDialogService.Select(msg, title, isCancelable, OnAlertButtonClick, AppStrings.Update);
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            // Version endpoint not found — show update prompt
            if (ex is HttpServiceException httpEx && httpEx.HttpStatusCode == System.Net.HttpStatusCode.NotFound)
            {
                // NotFound gets the same non-cancelable required-update dialog, uses a dedicated
                // message and is not logged.
                var title = VersionStatus.UpdateRequired.GetStringValue();
                await _persistentDialogService.Select(
                    AppStrings.UpdatePopupApiNotFound,
                    title,
                    false,
                    OnAlertButtonClick,
                    AppStrings.Update);
                return;
            }
            // All other exceptions are logged and swallowed, so a failed check shows nothing.
            _logger.LogError($"[{nameof(UpdateService)}.{nameof(CheckForUpdate)}] {ex}");
        }
    }

    private async Task OnTerminateApp(int buttonIndex, bool canCancelAlert)
    {
        await _platformDetectionService.TerminateApp();
    }

    private async Task OnAlertButtonClick(int buttonIndex, bool canCancelAlert)
    {
        // Negative button indexes are ignored, so no URL is opened.
        if (buttonIndex < 0)
            return;

        // Only cancelable dialogs are closed before the link opens. A required-update dialog stays
        // open.
        if (canCancelAlert)
        {
            await _persistentDialogService.CloseSelect();
        }

        //Navigate to AppDetails url
        var uri = _platformDetectionService.UriToAppDetails;
        // The platform service is resolved at call time rather than stored in a field.
        global::MvvmCross.Mvx.IoCProvider.Resolve<IPlatformService>().LaunchUrl(uri);
    }
}
