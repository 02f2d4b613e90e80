using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using AndroidX.Core.App;
using AltBeacon.Beacon;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;
using SytaRio.Core.Services.Contracts;
using SytaRio.Droid.Views;

namespace SytaRio.Droid
{
    /// <summary>
    /// Base for the tracking service: subclasses supply the switches, filters, beacon list and
    /// UUID, and receive position updates and beacon sightings through the abstract callbacks.
    /// </summary>
    public abstract class BaseTrackingService : Android.App.Service
    {
        private LocationManager _locationManager;
        private LocationTrackingListener _locationListener;

        private BeaconManager _beaconManager;
        private BeaconMonitorNotifier _beaconMonitorNotifier;
        private BeaconRangeNotifier _beaconRangeNotifier;

        // Proximity beacon identifier (the ProximityUuid field on BeaconModule)
        // A single identifier field defines a group of beacons; a major and minor
        // can additionally be specified to track one beacon.
        protected abstract bool IsLocationTrackingOn { get; }
        /// <summary>
        /// Passed to RequestLocationUpdates as the minimum distance in metres between updates.
        /// </summary>
        protected abstract float LocationDistanceFilter { get; }
        /// <summary>
        /// Passed as the minimum time in milliseconds between updates; zero asks for updates as
        /// often as the provider gives them.
        /// </summary>
        protected abstract long LocationTimeFilter { get; }

        protected abstract bool IsBeaconMonitoringOn { get; }
        protected abstract bool IsBeaconRangingOn { get; }
        /// <summary>
        /// Checked once at start; when false the service stops itself before any tracking begins.
        /// </summary>
        protected abstract bool IsServiceAllowed { get; }
        /// <summary>
        /// Each entry needs IBeaconMajorMinor in the form "major_minor"; an entry without an
        /// underscore fails the split and is skipped with only a log line.
        /// </summary>
        protected abstract List<SytaRio.Core.Entities.Beacon> BeaconsMeta { get; }
        /// <summary>
        /// Shared by every region built here, so all monitored beacons must carry this one UUID.
        /// </summary>
        protected abstract string ProximityUuid { get; }

        protected abstract void InitializeTrackingService();
        protected abstract void TrackingServiceStopped();
        protected abstract void LocationUpdated(Coordinates location);
        protected abstract void BeaconInRange(string sBeaconId, AltBeacon.Beacon.Beacon beacon);
        /// <summary>
        /// regionState is always 1 (inside) when called from this class, since only the inside
        /// branch of DetermineStateForRegion calls it.
        /// </summary>
        protected abstract void BeaconFound(string sBeaconId, int regionState);


        protected Microsoft.Extensions.Logging.ILogger Logger { get; private set; }

        public override void OnCreate()
        {
            // MvvmCross must be set up before the logger or any IoC lookup is resolved, because
            // the service can be created without the app's UI having started.
            InitializeMvxCore();

            // Logger is set here and used by Log, so nothing may call Log before this line.
            Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());


            // Runs before StartTracking so the subclass can load the switches and beacon list that
            // the start checks read.
            InitializeTrackingService();

            StartTracking();
        }

        // Required method for bindable services, we don't support binding
        // Handle Service on Bind
        public override IBinder OnBind(Intent intent)
        {
            // Returning null makes the service unbindable; it is only ever started.
            return null;
        }

        // Service is explicitly started
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);

            // Sticky asks Android to recreate the service after it is killed; OnCreate then starts
            // tracking again.
            return StartCommandResult.Sticky;            // We want this service to continue running until it is explicitly stopped
        }

        // Stop the service. We make extra double sure to stop tracking here
        public override void OnTaskRemoved(Intent rootIntent)
        {
            // Tracking is stopped here as well as in OnDestroy, since removing the task does not
            // always destroy the service; repeat calls are harmless because each stop step checks
            // for null.
            StopTracking();
            // Only this path notifies the subclass; OnDestroy does not call
            // TrackingServiceStopped.
            TrackingServiceStopped();

            base.OnTaskRemoved(rootIntent);
        }

        public override void OnDestroy()
        {
            // Stopping before base.OnDestroy releases the GPS listener and beacon regions while
            // the service is still alive.
            StopTracking();

            base.OnDestroy();
        }

        private void StartTracking()
        {
            // When the service is not allowed it has already called StopSelf, so neither kind of
            // tracking is started.
            if (!ShouldContinue()) return;

            StartLocationTracking();
            StartBeaconManagerTracking();
        }

        private void StopTracking()
        {
            // Updates are removed while the manager reference still exists; disposing first would
            // leave the listener registered with the system.
            StopLocationTracking();
            DisposeLocationManager();

            // Regions are cleared before the manager is released, for the same reason.
            StopBeaconTracking();
            DisposeBeaconManager();
        }

        // https://www.mvvmcross.com/documentation/fundamentals/ensuring-that-the-internal-mvvmcross-startup-is-completed
        private void InitializeMvxCore()
        {
            // Blocks until MvvmCross startup has finished, so the IoC container is ready for the
            // lines after it.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(MvxAndroidApplication.Instance)
                .EnsureInitialized();
        }

        private bool ShouldContinue()
        {
            if (!IsServiceAllowed)
            {
                // Android Service that can track location data in the background
                // REF: https://docs.microsoft.com/en-us/xamarin/android/app-fundamentals/services/
                Log("BaseTrackingService.ShouldContinue: NO");
                // StopSelf ends the service, but OnCreate still returns normally, so callers must
                // honour the false result.
                StopSelf();
                return false;
            }

            return true;
        }

        #region LOCATION_TRACKING

        private void StartLocationTracking()
        {
            Log("StartLocationTracking");

            // When location tracking is off this also removes any earlier listener.
            if (!ShouldLocationTrackingContinue()) return;

            try
            {
                InitializeLocationManager();

                // The handler is attached before the updates are requested so that no early fix is
                // missed.
                _locationListener.OnLocationChangedEvent += LocationChangedHandler;

                // *** We have permission to do so, thanks to a previous check in App.
                _locationManager.RequestLocationUpdates(
                    LocationManager.GpsProvider,
                    Convert.ToInt64(LocationTimeFilter),
                    LocationDistanceFilter,
                    _locationListener);
            }
            catch (Java.Lang.SecurityException ex)
            {
                // A missing location permission is logged and ignored; the service keeps running
                // and beacon tracking still starts.
                Log($"fail to request location update, ignore {ex}");
            }
            catch (Java.Lang.IllegalArgumentException ex)
            {
                Log($"gps provider does not exist " + ex.Message);
            }
            catch (System.Exception ex)
            {
                Log($"fail to StartUpdatingLocation, ignore {ex}");
            }
        }

        private void InitializeLocationManager()
        {
            // Manager and listener are created together and only once, so a second start reuses
            // them.
            if (_locationManager == null)
            {
                Log("InitializeLocationManager");

                _locationListener = new LocationTrackingListener(LocationManager.GpsProvider);
                // we can use LocationManager.GpsProvider or LocationManager.PassiveProvider to listen location changed event
                _locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            }
        }

        private void DisposeLocationManager()
        {
            if (_locationManager == null) return;

            try
            {
                Log("DisposeLocationManager");

                // The updates were removed in StopLocationTracking; this only drops the references
                // so the next start builds new ones.
                _locationListener = null;
                _locationManager = null;
            }
            catch (System.Exception ex)
            {
                Log($"fail to DisposeLocationManager, ignore {ex}");
            }
        }

        private bool ShouldLocationTrackingContinue()
        {
            if (!IsLocationTrackingOn)
            {
                Log("ShouldLocationTrackingContinue.Off");
                // Removes updates as well as blocking new ones, so turning the switch off at
                // runtime takes effect on the next fix.
                StopLocationTracking();
                return false;
            }

            Log("ShouldLocationTrackingContinue.On");
            return true;
        }

        private void StopLocationTracking()
        {
            Log("StopLocationTracking");

            // Nothing was ever registered when the manager was not created.
            if (_locationManager == null) return;

            try
            {
                // The handler is detached before RemoveUpdates so that a fix arriving in between
                // is not passed to a stopped subclass.
                _locationListener.OnLocationChangedEvent -= LocationChangedHandler;
                _locationManager.RemoveUpdates(_locationListener);
            }
            catch (System.Exception ex)
            {
                Log($"fail to StopLocationTracking, ignore {ex}");
            }
        }

        private void LocationChangedHandler(object sender, Location location)
        {
            // The switch is checked again on every fix; when it is off, updates are removed and
            // this fix is dropped.
            if (!ShouldLocationTrackingContinue()) return;
            if (location == null) return;

            // Subclasses receive the app's own Coordinates type, not the Android Location.
            Coordinates location2 = location.ToCoordinates();

            LocationUpdated(location2);
        }

        #endregion

        #region BEACON_TRACKING

        // https://altbeacon.github.io/android-beacon-library/foreground-service.html
        // AltBeacon uses an Android service for beacon scanning. Android O bans apps from creating background 
        // services unless they are promoted to foreground services, so to support Android O, these services 
        // need to be promoted to foreground services.

        // http://altbeacon.github.io/android-beacon-library/background.html
        // Scanning in the background on Android versions 6.0 and newer requires the following steps:
        // 
        // 1. Create a service that uses the BeaconManager library to detect beacons in background:
        //
        //      - If you have separate Activities handling the foreground and background applications, 
        //        modify the Activity(s) that will be used in the background to have android:launchMode="singleInstance".
        //      - If you use a single Activity for both foreground and background, this step is not necessary.


        private void StartBeaconManagerTracking()
        {
            // Location tracking has already run by this point; a failure here does not undo it.
            Log("StartBeaconManagerTracking");

            // This runs the permission check once; StartBeaconTracking runs it a second time.
            if (!ShouldBeaconTrackingContinue()) return;

            try
            {
                SetupBeaconForegroundService();

                StartBeaconTracking();
            }
            catch (Java.Lang.SecurityException ex)
            {
                // A SecurityException is logged and ignored, and scanning stays off until the
                // service is started again.
                Log($"Not setting up foreground service scanning until location permission granted by user, ignore {ex}");
            }
            catch (Java.Lang.RuntimeException ex)
            {
                Log($"fail to StartBeaconManagerTracking, ignore {ex}");
            }
            catch (System.Exception ex)
            {
                Log($"fail to StartBeaconManagerTracking, ignore {ex}");
            }
        }

        private void SetupBeaconForegroundService()
        {
            Log("SetupBeaconForegroundService");

            if (_beaconManager == null)
            {
                // The application-wide singleton, shared with any other consumer in the app.
                _beaconManager = BeaconManager.GetInstanceForApplication(this);

                var iBeaconParser = new BeaconParser();
                // AltBeacon.Beacon.BeaconParser.ALTBEACON_LAYOUT doesn't work for any iBeacon
                iBeaconParser.SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24"); // Minew uses non-standard iBeacon format
                // Clearing first leaves this single parser, so beacons of other formats are not
                // reported.
                _beaconManager.BeaconParsers.Clear();
                _beaconManager.BeaconParsers.Add(iBeaconParser);


                //By default, the library will scan in the background every 5 minutes on Android 4-7, 
                //which will be limited to scan jobs scheduled every ~15 minutes on Android 8+. If you 
                //want to increase the frequency of the scan (and your use case allows for it), you can 
                //do this by configuring a foreground service which has the side effect of disabling the scan 
                //throttling mandated by Android 8+. Be aware that Android 9+ significantly restricts the 
                //use of foreground services which means these must show a persistent notification for the user 
                //indicating the service is active.

                // The AltBeacon library may also be used in a foreground service. A foreground service is a 
                // service that the user is aware of and isn’t considered a candidate for system cleanup. 
                // Like Background and Passive modes, there are some restrictions on when foreground services 
                // can be started on newer versions of Android (Oreo and above). For this reason, there is no 
                // callback similar to the OnBeaconServiceConnect in the BeaconManager.setBeaconMonitorNotifier() 
                // API. Instead, you can start a foreground service for the scanning right away during an Activity’s
                // onResume function.

                if (!_beaconManager.IsAnyConsumerBound)
                {
                    // Tapping the notification opens the splash screen as a normal app launch.
                    var intent = new Intent(this, typeof(SplashScreen));
                    intent.SetAction("android.intent.action.MAIN");
                    // Immutable is needed for pending intents on Android 12 and newer.
                    var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

                    // The channel must exist before the notification is built on Android 8 and
                    // newer.
                    var channelId = CreateNotificationChannel();
                    var notification = new NotificationCompat.Builder(this, channelId)
                                .SetContentIntent(pendingIntent)
                                .SetContentTitle(AppStrings.TrackingInProgress)
                                .SetTicker(AppStrings.TrackingInProgress) // For pre lollipop
                                .SetContentText(AppStrings.TrackingForegroundServiceMessage)
                                .SetStyle(new NotificationCompat.BigTextStyle().BigText(AppStrings.TrackingForegroundServiceMessage))
                                .SetSmallIcon(Resource.Drawable.appIcon)
                                .SetOngoing(true)
                                .Build();
                    // NoClear, like SetOngoing, stops the user from swiping the notification away
                    // while scanning runs.
                    notification.Flags |= NotificationFlags.NoClear;

                    // Foreground scanning can only be enabled while no consumer is bound, which is
                    // why this sits under the IsAnyConsumerBound check; 456 is the notification
                    // id.
                    _beaconManager.EnableForegroundServiceScanning(notification, 456);
                }
            }
        }

        private string CreateNotificationChannel()
        {
            // The localized name serves as both channel id and display name, so changing the
            // string makes a new channel.
            var channelName = Resources.GetString(Resource.String.sytaRio_NotificationChannel);
            // Low importance shows the notification without sound.
            var channel = new NotificationChannel(channelName, channelName, NotificationImportance.Low)
            {
                LightColor = (int)Resources.GetColor(Resource.Color.colorPrimary, null),
                LockscreenVisibility = NotificationVisibility.Private
            };

            (GetSystemService(Context.NotificationService) as NotificationManager).CreateNotificationChannel(channel);

            return channelName;
        }

        private void DisposeBeaconManager()
        {
            if (_beaconManager == null) return;

            try
            {
                Log("DisposeBeaconManager");

                // Notifiers are removed first so that no callback reaches this service during
                // teardown.
                _beaconManager.RemoveAllRangeNotifiers();
                _beaconManager.RemoveAllMonitorNotifiers();

                // Foreground scanning is only disabled while no consumer is bound, the same
                // condition under which it was enabled.
                if (!_beaconManager.IsAnyConsumerBound)
                {
                    _beaconManager.DisableForegroundServiceScanning();
                }

                _beaconManager = null;

                // The notifier references are dropped so that a restart builds new ones.
                _beaconRangeNotifier = null;

                _beaconMonitorNotifier = null;
            }
            catch (Java.Lang.RuntimeException ex)
            {
                Log($"fail to DisposeBeaconManager, ignore {ex}");
            }
            catch (System.Exception ex)
            {
                Log($"fail to DisposeBeaconManager, ignore {ex}");
            }
        }

        private void StartBeaconTracking()
        {
            Log("StartBeaconTracking");

            // A second check of the switches and permission, so this method is safe to call on its
            // own.
            if (!ShouldBeaconTrackingContinue()) return;

            try
            {
                // Notifiers are replaced before regions are added so that early state callbacks
                // have a receiver.
                InitBeaconNotifiers();
                // Clearing first means a restart does not leave behind regions for beacons no
                // longer in the list.
                ClearBeaconRegions();

                // A copy is iterated, so the subclass can change its list without breaking this
                // loop.
                foreach (SytaRio.Core.Entities.Beacon beacon in BeaconsMeta.ToList())
                {
                    // A bad entry is caught inside the call, so the remaining beacons are still
                    // monitored.
                    PrepareAndStartMonitoringBeaconRegion(beacon);
                }
            }
            catch (System.Exception ex)
            {
                Log($"fail to start beacon scanning, ignore {ex}");
            }
        }

        private bool ShouldBeaconTrackingContinue()
        {
            // A blank UUID, null list or empty list turns beacon tracking off, just as the switch
            // does.
            if (!IsBeaconMonitoringOn || string.IsNullOrWhiteSpace(ProximityUuid) || BeaconsMeta == null || BeaconsMeta.Count == 0)
            {
                Log("ShouldBeaconMonitoringContinue.StopBeaconMonitoring");

                StopBeaconTracking();

                return false;
            }
            else if (Mvx.IoCProvider.Resolve<IPermissionService>().CheckAsync(AppPermissionType.Bluetooth).Result != AppPermissionStatus.Granted)
            {
                Log("ShouldBeaconMonitoringContinue.NO - BluetoothScanPermission Not Granted");

                StopBeaconTracking();

                return false;
            }
            else
            {
                Log("ShouldBeaconMonitoringContinue.ON");

                return true;
            }
        }

        private void StopBeaconTracking()
        {
            Log("StopBeaconTracking");

            if (_beaconManager == null) return;

            try
            {
                ClearBeaconRegions();
            }
            catch (System.Exception ex)
            {
                Log($"fail to stop beacon monitoring, ignore {ex}");
            }
        }

        private void InitBeaconNotifiers()
        {
            Log("InitBeaconNotifiers");

            if (_beaconManager == null) return;

            try
            {
                // Removing all notifiers before adding keeps exactly one of each, so callbacks are
                // never doubled after a restart.
                _beaconManager.RemoveAllMonitorNotifiers();
                _beaconMonitorNotifier = new BeaconMonitorNotifier();
                _beaconMonitorNotifier.DetermineStateForRegion = DetermineStateForRegion;
                _beaconMonitorNotifier.ExitRegion = RegionLeft;      // Region lost - Does NOT mean beacon is lost; Signal NOT lost
                _beaconMonitorNotifier.EnterRegion = RegionEntered;  // Region found - Does NOT mean beacon is found; Signal IS lost until region is left first
                _beaconManager.AddMonitorNotifier(_beaconMonitorNotifier);

                _beaconManager.RemoveAllRangeNotifiers();
                _beaconRangeNotifier = new BeaconRangeNotifier();
                _beaconRangeNotifier.RangeBeaconsInRegion = RangeBeaconsInRegion;
                _beaconManager.AddRangeNotifier(_beaconRangeNotifier);
            }
            catch (System.Exception ex)
            {
                Log($"fail to InitBeaconNotifiers, ignore {ex}");
            }
        }

        private void ClearBeaconRegions()
        {
            Log("ClearBeaconRegions");

            if (_beaconManager == null) return;

            try
            {
                // A copy is taken because stopping a region changes the live collection during the
                // loop.
                Region[] rangedRegions = _beaconManager?.RangedRegions?.ToArray();
                if (rangedRegions is { Length: > 0 })
                {
                    foreach (Region rangedRegion in rangedRegions)
                    {
                        if (rangedRegion is not null)
                        {
                            // Ranging is stopped before monitoring so that no range callback
                            // arrives for a region that is no longer monitored.
                            _beaconManager.StopRangingBeacons(rangedRegion);
                        }
                    }
                }

                Region[] monitoredRegions = _beaconManager?.MonitoredRegions?.ToArray();
                if (monitoredRegions is { Length: > 0 })
                {
                    foreach (Region monitoredRegion in monitoredRegions)
                    {
                        if (monitoredRegion is not null)
                        {
                            _beaconManager.StopMonitoring(monitoredRegion);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log($"fail to ClearBeaconRegions, ignore {ex}");
            }
        }

        private void PrepareAndStartMonitoringBeaconRegion(SytaRio.Core.Entities.Beacon beacon)
        {
            Log($"PrepareAndStartMonitoringBeaconRegion: {beacon}");

            try
            {
                // For example "100_7" gives major "100" and minor "7"; extra parts after a second
                // underscore are ignored.
                string[] split = beacon.IBeaconMajorMinor.Split('_');
                string major = split[0];
                string minor = split[1];

                // A blank part skips the beacon rather than making a region that matches the whole
                // UUID.
                if (!string.IsNullOrWhiteSpace(major) && !string.IsNullOrWhiteSpace(minor))
                {
                    // SBeaconId becomes the region's unique id, and the callbacks send it back to
                    // the subclass as sBeaconId.
                    var region = new Region(beacon.SBeaconId, 
                                            Identifier.Parse(ProximityUuid),    // Eddystone UIDs don't include a uuid field, so an explicit namespace needs to be set for each Beacon.
                                            Identifier.Parse(major),            // Major of 00 is treated the same as NOT being set
                                            Identifier.Parse(minor));           // Minor of 00 is treated the same as NOT being set

                    StartMonitoringBeaconRegion(region);
                }
            }
            catch (System.Exception ex)
            {
                Log($"fail to start beacon scanning, ignore {ex}");
            }
        }

        // NOTE: ONLY ONE MONITORING REGION PER UUID and NO OVERlAP BETWEEN MONITORING REGIONS
        private void StartMonitoringBeaconRegion(Region region)
        {
            // AltBeacon replaces a monitored region that has the same unique id, so calling this
            // again from RegionEntered does not add a duplicate.
            _beaconManager.StartMonitoring(region);

            // Initial Determination of State - NON-Continuous
            _beaconManager.RequestStateForRegion(region);
        }

        // *** Does NOT mean region is IN-RANGE or IN-PROXIMITY
        private void BeaconFoundInRegion(Region region, int regionState)
        {
            if (region != null)
            {
                // The region id carries the SBeaconId given when the region was built.
                string sBeaconId = region.UniqueId;
                BeaconFound(sBeaconId, regionState);
            }
        }

        private void StartRangingBeacons(Region region)
        {
            // When ranging is off only monitoring runs, so BeaconInRange is never called.
            if (!IsBeaconRangingOn)
            {
                Log("Ranging Beacons is disabled");
                return;
            }

            if (region != null)
            {
                // *** Does NOT mean beacon is IN-RANGE or IN-PROXIMITY -- Signal may can be LOST at this point
                _beaconManager.StartRangingBeacons(region);
            }
        }

        private void StopRangingBeacons(Region region)
        {
            if (!IsBeaconRangingOn)
            {
                Log("Ranging Beacons is disabled");
                return;
            }

            // Callbacks may deliver a null region, which is ignored.
            if (region != null)
            {
                _beaconManager.StopRangingBeacons(region);
            }
        }

        // *** Method called when Bluetooth is TURNED OFF (Airplane Mode, etc.)
        // *** __OR__ IF Location Services on App is turned OFF
        // Invoked by _beaconMonitorNotifier
        // Region lost - Does NOT mean the Beacon is lost from Range; MUST monitor signal to determine Beacon presence
        private void RegionLeft(Region region)
        {
            Log($"RegionLeft: {region}");

            try
            {
                // Only ranging stops; monitoring goes on so that a later entry is still seen.
                StopRangingBeacons(region);
            }
            catch (System.Exception ex)
            {
                Log($"fail RegionLeft, ignore {ex}");
            }
        }

        // *** Continuous Determination of State
        // Invoked by _beaconMonitorNotifier
        // Region found - Does NOT mean the Beacon is in IN-RANGE; MUST range to determine Beacon presence
        public void RegionEntered(Region region)
        {
            Log($"RegionEntered: {region}");

            try
            {
                // It seems Region works differently in Android, so to ensure that we are at least monitoring the region, re-monitor it here
                // I don't see what harm this would cause since, we have to monitor the region to begin with
                StartMonitoringBeaconRegion(region);
                StartRangingBeacons(region);
            }
            catch (System.Exception ex)
            {
                Log($"fail RegionEntered, ignore {ex}");
            }
        }

        // Invoked by _beaconRangeNotifier
        public void RangeBeaconsInRegion(ICollection<AltBeacon.Beacon.Beacon> beacons, Region region)
        {
            Log($"RangeBeaconsInRegion: {region}; beacons: {beacons}");

            try
            {
                // Only the first beacon is reported; this relies on each region matching one major
                // and minor, so at most one beacon is found.
                AltBeacon.Beacon.Beacon proximityBeacon = beacons?.FirstOrDefault();
                if (proximityBeacon != null)
                {
                    double distanceInMeters = proximityBeacon.Distance;
                    string sBeaconId = region.UniqueId;
                    Log($"RangeBeaconsInRegion: {proximityBeacon}, distanceInMeters: {distanceInMeters}");

                    // Called on every ranging cycle while the beacon is seen, not only once.
                    BeaconInRange(sBeaconId, proximityBeacon);
                }
                else
                {
                    Log($"RangeBeaconsInRegion: beacon is NULL, region: {region}");
                }
            }
            catch (System.Exception ex)
            {
                Log($"fail RangeBeaconsInRegion, ignore {ex}");
            }
        }

        // Invoked by _beaconMonitorNotifier
        // *** Occurs when the app is opened: This is when the user tells the app to monitor a region
        // *** Occurs when the Bluetooth state turns from ON to OFF
        public void DetermineStateForRegion(int state, Region region)
        {
            Log($"DidDetermineState: {state}; region: {region}");

            try
            {
                // These values match AltBeacon's MonitorNotifier OUTSIDE and INSIDE constants.
                const int OUTSIDE = 0;
                const int INSIDE = 1;

                if (state == OUTSIDE)
                {
                    StopRangingBeacons(region);
                }
                else if (state == INSIDE)
                {
                    // The subclass is told first, then ranging starts for the distance readings.
                    BeaconFoundInRegion(region, state);

                    StartRangingBeacons(region);
                }

            }
            catch (System.Exception ex)
            {
                Log($"fail DidRangeBeacons, ignore {ex}");
            }
        }

        #endregion

        protected void Log(string message)
        {
            // Trace level, so these messages appear only when trace logging is enabled for the
            // subclass category.
            Logger.LogTrace(message);
        }
    }

}
