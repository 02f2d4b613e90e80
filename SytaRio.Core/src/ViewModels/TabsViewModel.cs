/*
 * Hosts the main tabs and runs a start-up sequence the first time a tab view appears. When the
 * view is created it logs events based on the vibration settings. On the main thread it then
 * checks permissions, shows the permission flow and waits for it if any permission is still
 * undetermined, then registers for push notifications, checks for an update and starts beacon
 * health tracking. Beacon health starts only once location permission is granted; until then a
 * messenger subscription retries when permissions change.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Maui.Devices;
using SytaRio.Core.Common;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.ViewModels;

public class TabsViewModel : BaseViewModel
{
    public IBindableDataService DataService { get; } =
        MvvmCross.Mvx.IoCProvider!.Resolve<IBindableDataService>();

    /// <summary>
    /// Tab positions are fixed once per process in the static constructor.
    /// </summary>
    public static readonly int HomeViewIndex;
    public static readonly int FareViewIndex;
    public static readonly int RecentStopsViewIndex;
    public static readonly int MenuViewIndex;

    private MvxSubscriptionToken? _locationPermissionsChangedToken;
    private bool _permissionFlowStarted;

    static TabsViewModel()
    {
        // On iOS, when IsFare is false, RecentStopsViewIndex and MenuViewIndex move down by one to
        // 1 and 2, so FareViewIndex and RecentStopsViewIndex are both 1.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            HomeViewIndex = 0;
            FareViewIndex = 1;
            if (Constants.Environments.IsFare)
            {
                RecentStopsViewIndex = 2;
                MenuViewIndex = 3;
            }
            else
            {
                RecentStopsViewIndex = 1;
                MenuViewIndex = 2;
            }
        }
        else
        {
            HomeViewIndex = 0;
            FareViewIndex = 1;
            RecentStopsViewIndex = 2;
            MenuViewIndex = 3;
        }
    }

    public override void ViewCreated()
    {
        base.ViewCreated();
        LogAppStartEvents();
    }

    public override void ViewAppeared()
    {
        base.ViewAppeared();

        // Avoid Wait Flickering After Cold App Start:
        // By the time the first tabs view is appeared
        // the app should either display the Location
        // Permissions view, or some other view
        if (_permissionFlowStarted) { return; }
        // Set before the async work starts, so another ViewAppeared during the permission checks
        // does not start a second flow.
        _permissionFlowStarted = true;

        InvokeOnMainThreadAsync(async () =>
        {
            var permissionService = MvvmCross.Mvx.IoCProvider!.Resolve<IPermissionService>();
            var permissionTypes = new[]
            {
                AppPermissionType.Location,
                AppPermissionType.Notifications,
                AppPermissionType.Bluetooth
            };
            var hasUndetermined = false;
            // The checks stop at the first undetermined permission, since one is enough to show
            // the permission view.
            foreach (var type in permissionTypes)
            {
                var status = await permissionService.CheckAsync(type);
                if (status == AppPermissionStatus.NotDetermined)
                {
                    hasUndetermined = true;
                    break;
                }
            }

            // The orchestrator is completed by the permission flow in one branch and directly in
            // the other, so it ends up marked complete either way.
            var orchestrator = MvvmCross.Mvx.IoCProvider.Resolve<IPermissionOrchestrator>();
            if (hasUndetermined)
            {
                await NavigationService.Navigate<PermissionViewModel>();
                // Awaited so push registration, the update check and beacon tracking start only
                // after the permission flow completes.
                await orchestrator.WaitForCompletionAsync();
            }
            else
            {
                orchestrator.MarkCompleted();
            }

            var pushNotificationService =
                MvvmCross.Mvx.IoCProvider.Resolve<IPushNotificationService>();
            pushNotificationService.Register();
            
            var updateService =
                MvvmCross.Mvx.IoCProvider.Resolve<IUpdateService>();
            await updateService.CheckForUpdate();

            await RunBeaconHealthTracking();
        });
    }
    
    private void LogAppStartEvents()
    {
        var settings = MvvmCross.Mvx.IoCProvider!
            .Resolve<ISettingsService<AppSettings>>();
        // Only an explicit true logs the event.
        if (settings.Settings.IsPulseVibrationEnabled == true)
            FirebaseService.LogEvent("pulse_vibrations_on");
        if (settings.Settings.IsOfflineVibrationEnabled == true)
            FirebaseService.LogEvent("background_vibrations_on");
    }

    private void OnLocationPermissionsChanged(LocationPermissionsChanged changed)
    {
        // Repeats the whole permission check so the subscription is dropped once permission is
        // granted.
        InvokeOnMainThreadAsync(async () => await RunBeaconHealthTracking());
    }

    private async Task RunBeaconHealthTracking()
    {
        var permissionStatus = await Microsoft.Maui.ApplicationModel
            .Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();
        if (permissionStatus == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
        {
            // Once permission is granted the subscription is no longer needed, so the token is
            // released and cleared.
            if (_locationPermissionsChangedToken is not null)
            {
                MessengerService.Unsubscribe<LocationPermissionsChanged>(_locationPermissionsChangedToken);
                _locationPermissionsChangedToken = null;
            }
            var beaconHealthService =
                MvvmCross.Mvx.IoCProvider!.Resolve<IBeaconHealthService>();
                beaconHealthService.Start();
        }
        else
        {
            // ??= keeps a single subscription when this check runs again while permission is still
            // missing.
            _locationPermissionsChangedToken ??= MessengerService
                .Subscribe<LocationPermissionsChanged>(OnLocationPermissionsChanged);
        }
    }
}
