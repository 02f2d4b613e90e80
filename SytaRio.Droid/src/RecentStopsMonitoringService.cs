/*
 * Monitors Bluetooth iBeacon regions for the user's recent bus stops through the AltBeacon
 * BeaconManager and, while the app is not active, asks the tracking service to show a recent-stop
 * notification when one of those regions is entered. It is a lazily created singleton whose guard
 * properties all read the tracking service, so until HandleLaunching resolves that service every
 * check fails and nothing starts. Each start goes through ShouldMonitoringContinue, which also
 * stops monitoring when tracking is off or not allowed, or when the UUID or beacon list is
 * missing. Region events arrive through IMonitorNotifier once InitBeaconManager registers this
 * object, and StopBeaconMonitoring drops the manager so the next start rebuilds it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using AltBeacon.Beacon;
using ALVETRA.Xamarin.Android.Services;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core;
using SytaRio.Core.Services.Contracts;
using SytaRio.Droid.Views;

namespace SytaRio.Droid
{
    //https://github.com/AltBeacon/android-beacon-library
    public class RecentStopsMonitoringService : Java.Lang.Object, IMonitorNotifier
    {
        /// <summary>
        /// Backing field for Instance; the object is created on first access and then reused.
        /// </summary>
        private static RecentStopsMonitoringService _instance;

        private ITrackingService _trackingService;
        private BeaconManager _beaconManager;

        private TransitApplication _application;

        public static RecentStopsMonitoringService Instance
        {
            // Creating the instance initializes the MvvmCross setup and resolves the logger in the
            // private constructor.
            get => _instance ?? (_instance = new RecentStopsMonitoringService());
        }

        protected bool IsMonitoringOn => _trackingService?.RecentStops?.IsTrackingOn ?? false;
        /// <summary>
        /// Beacons of the tracked recent stops, built as a new list on every read; null when any
        /// link in the chain is null.
        /// </summary>
        protected List<SytaRio.Core.Entities.Beacon> BeaconsMeta => _trackingService?.RecentStops?.Stops?.Select(r => r.Beacon).ToList();
        /// <summary>
        /// One UUID shared by every region; stops differ only in major and minor.
        /// </summary>
        protected string ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;
        protected bool IsAppActive => _trackingService?.IsAppActive ?? false;
        protected bool IsServiceAllowed => _trackingService?.IsRecentStopsMonitoringAvailable ?? false;

        protected ILogger Logger { get; private set; }


        #region Init

        /// <summary>
        /// The MvvmCross setup must be initialized before the logger can be resolved from the IoC
        /// container.
        /// </summary>
        private RecentStopsMonitoringService()
        {
            InitializeMvxCore();
            Logger = Mvx.IoCProvider.Resolve<ILogger<RecentStopsMonitoringService>>();
        }

        private void InitializeMvxCore()
        {
            // Uses BaseApplication.Instance because no application object has been handed in yet
            // at construction time.
            MvxAndroidSetupSingleton
                .EnsureSingletonAvailable(BaseApplication.Instance)
                .EnsureInitialized();
        }

        #endregion


        #region Start stop

        public void StartMonitoring()
        {
            Log(nameof(StartMonitoring));

            if (!ShouldMonitoringContinue())
                return;

            // A full start first removes any regions still being monitored, so only the current
            // stop set stays; RestartMonitoring keeps existing regions and adds the current ones.
            StartBeaconMonitoring(clearRegions: true);
        }

        public void RestartMonitoring()
        {
            Log(nameof(RestartMonitoring));

            if (!ShouldMonitoringContinue())
                return;

            StartBeaconMonitoring(clearRegions: false);
        }

        public void StopMonitoring()
        {
            Log(nameof(StopMonitoring));

            // No guard here, so stopping works even after tracking has been switched off.
            StopBeaconMonitoring();
        }

        #endregion


        /// <summary>
        /// Startup entry point: keeps the application for later InitBeaconManager calls, resolves
        /// and initializes the tracking service, then restarts monitoring without clearing regions
        /// when the guard passes; when it fails, the guard has already stopped any monitoring.
        /// </summary>
        public void HandleLaunching(TransitApplication application)
        {
            _application = application;
            InitializeMvxCore(application);

            InitializeMonitoringService();

            if (ShouldMonitoringContinue())
            {
                // StartBeaconMonitoring calls InitBeaconManager again, which only builds the
                // manager when none exists, so the second call does nothing.
                InitBeaconManager(application);

                RestartMonitoring();
            }
        }

        private void InitializeMvxCore(TransitApplication application)
        {
            Log(nameof(InitializeMvxCore));

            MvxAndroidSetupSingleton
                .EnsureSingletonAvailable(application)
                .EnsureInitialized();
        }

        protected void InitializeMonitoringService()
        {
            // Important!!! this is necessary to start up services via IoCProvider.Resolve
            _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        #region Beacon monitoring control


        private void StartBeaconMonitoring(bool clearRegions = false)
        {
            Log(nameof(StartBeaconMonitoring));

            // Rechecked here, so a call through StartMonitoring or RestartMonitoring evaluates the
            // guard twice, each time reading the current tracking state.
            if (!ShouldMonitoringContinue())
                return;

            // Rebuilds the manager if StopBeaconMonitoring has dropped it since the last start.
            InitBeaconManager(_application);

            try
            {
                if (clearRegions)
                {
                    ClearMonitoringRegions();
                }

                // If the beacon list has become null, ToList throws and the catch below logs it;
                // regions already started stay monitored.
                var beaconsToScan = BeaconsMeta.ToList();
                List<Region> regions = GetBeaconRegions(beaconsToScan);
                if (regions.Any())
                {
                    foreach (var region in regions)
                    {
                        if (region is not null)
                            _beaconManager.StartMonitoring(region);
                    }
                }
            }
            catch (Exception exp)
            {
                //null was the case, crush logs
                Log($"fail to start beacon scanning, ignore {exp}");
            }

        }

        /// <summary>
        /// Builds one Region per beacon whose unique id is SBeaconId, which BeaconFoundInRegion
        /// reads back later. IBeaconMajorMinor is split on '_': "12_345" gives major 12 and minor
        /// 345. A null value, one without an underscore, or parts that fail to parse throw; the
        /// error is logged and only that beacon is skipped.
        /// </summary>
        private List<Region> GetBeaconRegions(List<SytaRio.Core.Entities.Beacon> beacons)
        {
            Log(nameof(GetBeaconRegions));

            var regions = new List<Region>();

            foreach (var b in beacons)
            {
                try
                {
                    var parts = b.IBeaconMajorMinor.Split('_');
                    var major = parts[0];
                    var minor = parts[1];

                    // An empty half, as in "12_", skips the beacon without a log entry.
                    if (!(string.IsNullOrWhiteSpace(major) || string.IsNullOrWhiteSpace(minor)))
                    {
                        var region = new Region(
                                        b.SBeaconId,
                                        Identifier.Parse(ProximityUuid), Identifier.Parse(major), Identifier.Parse(minor));

                        regions.Add(region);
                    }
                }
                catch (Exception exp)
                {
                    //null was the case, crush logs
                    Log($"fail to init beacon region, ignore {exp}");
                }
            }

            return regions;
        }

        /// <summary>
        /// Builds and configures the manager only when there is none, so parsers, the foreground
        /// notification and the notifier are set up once per manager.
        /// </summary>
        private void InitBeaconManager(TransitApplication application)
        {
            if (_beaconManager is null)
            {
                _beaconManager = BeaconManager.GetInstanceForApplication(application);

                var iBeaconParser = new BeaconParser();
                // iBeacon layout: bytes 2–3 must match 0215, followed by three identifiers
                // (16-byte UUID, 2-byte major, 2-byte minor) and a one-byte power field, matching
                // the three identifiers each Region is built with.
                iBeaconParser.SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24");
                // Clearing first leaves this parser as the only one, so other beacon formats are
                // not decoded.
                _beaconManager.BeaconParsers.Clear();
                _beaconManager.BeaconParsers.Add(iBeaconParser);

                // Foreground scanning and its notification are set up only while no consumer is
                // bound to the manager.
                if (!_beaconManager.IsAnyConsumerBound)
                {
                    var appIntent = new Intent(application.ApplicationContext, typeof(SplashScreen));
                    appIntent.SetAction(Intent.ActionMain);
                    // Tapping the notification opens SplashScreen; Immutable is required by newer
                    // Android versions for pending intents.
                    var pendingContentIntent = PendingIntent.GetActivity(application.ApplicationContext, 0, appIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

                    // Notification channels exist from Android 8 (Oreo); on older versions the
                    // channel id is left empty.
                    var channelId = (Build.VERSION.SdkInt >= BuildVersionCodes.Oreo) ?
                        CreateNotificationChannelForApi27(application.ApplicationContext) :
                        string.Empty;

                    // SetOngoing together with the NoClear flag below keeps the user from swiping
                    // the notification away while scanning runs.
                    var notification = new NotificationCompat.Builder(application.ApplicationContext, channelId)
                        .SetContentIntent(pendingContentIntent)
                        .SetContentTitle("Tracking Bus Stop")
                        .SetTicker("Tracking Bus Stop")
                        .SetContentText("To stop the tracking please cancel Bus Stop/Itinerary tracking and/or switch off Background Vibration in Settings")
                        .SetStyle(new NotificationCompat.BigTextStyle().BigText("To stop the tracking please cancel Bus Stop/Itinerary tracking and/or switch off Background Vibration in Settings"))
                        .SetSmallIcon(Resource.Drawable.ic_notify_bus)
                        .SetOngoing(true)
                        .Build();

                    // https://developer.android.com/develop/ui/views/notifications/build-notification#Actions
                    notification.Flags |= NotificationFlags.NoClear;

                    // Scanning runs as a foreground service that shows this notification.
                    _beaconManager.EnableForegroundServiceScanning(notification, 456);
                }

                // This service receives the region callbacks (see Event handlers).
                _beaconManager.AddMonitorNotifier(this);
            }
        }

        /// <summary>
        /// Uses the app name as both channel id and channel name; creating a channel whose id
        /// already exists does not add a second one, so repeated calls leave a single channel. Low
        /// importance keeps the notification silent.
        /// </summary>
        private string CreateNotificationChannelForApi27(Context context)
        {
            var notificationName = context.Resources.GetString(Resource.String.app_name);
            var channelId = notificationName;
            var channel = new NotificationChannel(channelId, notificationName, NotificationImportance.Low)
            {
                LightColor = (int)context.Resources.GetColor(Resource.Color.colorPrimary, null),
                LockscreenVisibility = NotificationVisibility.Private
            };

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.CreateNotificationChannel(channel);

            return channelId;
        }

        /// <summary>
        /// Single gate for every start path. On failure it also calls StopMonitoring, so a start
        /// request while tracking is switched off tears down running monitoring. Example: tracking
        /// on and allowed, UUID set, but zero recent stops gives a stop and false.
        /// </summary>
        private bool ShouldMonitoringContinue()
        {
            if (!IsServiceAllowed || !IsMonitoringOn
                || string.IsNullOrWhiteSpace(ProximityUuid)
                || BeaconsMeta is null || BeaconsMeta.Count == 0)
            {
                Log($"{nameof(ShouldMonitoringContinue)}.{nameof(StopMonitoring)}");
                StopMonitoring();
                return false;
            }

            Log($"{nameof(ShouldMonitoringContinue)}.ON");

            return true;
        }

        /// <summary>
        /// Order: regions are stopped, foreground scanning is disabled only when no consumer is
        /// bound, notifiers are removed, and the manager reference is cleared so the next start
        /// builds a new one with this object registered again.
        /// </summary>
        private void StopBeaconMonitoring()
        {
            Log(nameof(StopBeaconMonitoring));

            if (_beaconManager is null)
                return;

            try
            {
                ClearMonitoringRegions();

                if (!_beaconManager.IsAnyConsumerBound)
                {
                    _beaconManager.DisableForegroundServiceScanning();
                }

                _beaconManager.RemoveAllMonitorNotifiers();

                _beaconManager = null;
            }
            catch (Exception exp)
            {
                Log($"fail to stop beacon monitoring, ignore {exp}");
            }
        }

        private void ClearMonitoringRegions()
        {
            Log($"ClearBeaconRegions");
            if (_beaconManager is null)
                return;

            try
            {
                var regions = _beaconManager.MonitoredRegions;
                // Iterates an array snapshot rather than the manager's collection while regions
                // are being stopped.
                if (regions?.ToArray() is var regionArray and { Length: > 0 })
                {
                    foreach (var region in regionArray)
                    {
                        if (region is not null)
                            _beaconManager.StopMonitoring(region);
                    }
                }
            }
            catch (Exception exp)
            {
                Log($"fail to ClearBeaconRegions, ignore {exp}");
            }
        }


        #endregion


        #region Event handlers

        public void DidDetermineStateForRegion(int state, Region region)
        {
            //state: 0 - OUTSIDE; 1 - INSIDE; 2 - UNKNOWN
            Log($"{nameof(DidDetermineStateForRegion)}: {state}; region: {region}");

            try
            {
                // Outside is only logged, inside is handled like an enter event, and unknown (2)
                // is ignored.
                if (state == 0)
                {
                    Log("DidDetermineStateForRegion. Beacon Outside");
                }
                else if (state == 1)
                {
                    BeaconFoundInRegion(region);
                }
            }
            catch (Exception exp)
            {
                Log($"fail DidRangeBeacons, ignore {exp}");
            }
        }

        public void DidEnterRegion(Region region)
        {
            Log($"{nameof(DidEnterRegion)}: {region}");
            // Unlike DidDetermineStateForRegion, exceptions here are not caught.
            BeaconFoundInRegion(region);
        }

        public void DidExitRegion(Region region)
        {
            // Leaving a region is only logged; no notification is removed.
            Log($"{nameof(DidExitRegion)}: {region}");
        }

        /// <summary>
        /// Does nothing while the app is active, so notifications appear only when it is in the
        /// background. The region's UniqueId is the SBeaconId set in GetBeaconRegions, which links
        /// the event back to its stop.
        /// </summary>
        private void BeaconFoundInRegion(Region region)
        {
            if (IsAppActive)
                return;

            Log($"{nameof(BeaconFoundInRegion)}. region: {region}");

            if (region is not null)
            {
                var sBeaconId = region.UniqueId;
                Log("BeaconFound. sId: " + sBeaconId);

                // log every scan, but it shouldn't be too often due to permanent stop
                var fbService = Mvx.IoCProvider.Resolve<IFirebaseService>();
                // Sends an analytics event for every detection before the notification is shown.
                fbService.TrackBeacon(sBeaconId, "track_recent_stop");

                _trackingService.ShowRecentBusStopNotification(sBeaconId);
            }
        }

        #endregion

        /// <summary>
        /// Every message goes out at trace level only.
        /// </summary>
        private void Log(string message)
        {
            Logger.LogTrace(message);
        }
    }
}
