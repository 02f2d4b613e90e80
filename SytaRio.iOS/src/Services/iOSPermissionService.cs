using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// The device's answers for the permissions the tabs check at start. Beacon scanning needs no
    /// grant of its own on iOS (see iOSTrackingService.IsBluetoothScanGranted).
    /// </summary>
    public class iOSPermissionService : IPermissionService
    {
        public async Task<AppPermissionStatus> CheckAsync(AppPermissionType permission) => permission switch
        {
            AppPermissionType.Location => MapStatus(await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>(), AppPermissionStatus.NotDetermined),
            AppPermissionType.Notifications => MapStatus(await Permissions.CheckStatusAsync<Permissions.PostNotifications>(), AppPermissionStatus.NotDetermined),
            AppPermissionType.Bluetooth => AppPermissionStatus.Granted,
            _ => AppPermissionStatus.NotDetermined,
        };

        public async Task<AppPermissionStatus> RequestAsync(AppPermissionType permission) => permission switch
        {
            AppPermissionType.Location => MapStatus(await Permissions.RequestAsync<Permissions.LocationWhenInUse>(), AppPermissionStatus.Denied),
            AppPermissionType.Notifications => MapStatus(await Permissions.RequestAsync<Permissions.PostNotifications>(), AppPermissionStatus.Denied),
            AppPermissionType.Bluetooth => AppPermissionStatus.Granted,
            _ => AppPermissionStatus.Denied,
        };

        /// <summary>A permission never asked for is the given status (not determined, or denied after a request).</summary>
        private static AppPermissionStatus MapStatus(PermissionStatus status, AppPermissionStatus unknown) => status switch
        {
            PermissionStatus.Granted => AppPermissionStatus.Granted,
            PermissionStatus.Denied => AppPermissionStatus.Denied,
            _ => unknown,
        };
    }
}
