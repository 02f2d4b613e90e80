/*
 * Runs one CLLocationManager for both GPS updates and iBeacon region monitoring and ranging. A
 * subclass supplies the settings through the abstract properties and receives results through the
 * abstract callbacks. StartTracking and StopTracking are the entry points. Each start step checks
 * its own flag first and, when that flag is off, stops that part instead, so calling StartTracking
 * again applies changed settings. The manager is created by whichever start step needs it first
 * and delegates to this object, so the CoreLocation overrides below receive its events. For
 * beacons, a region is monitored per beacon, its state is requested, ranging runs while inside,
 * and ranging stops once a beacon is near.
 */
using CoreLocation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core;
using SytaRio.Core.Entities;

namespace SytaRio.iOS
{
    public abstract class BaseTrackingService : CLLocationManagerDelegate
    {
        /// <summary>
        /// Shared by location and beacon tracking. It stays null until a start step creates it, and
        /// DisposeLocationManager sets it back to null.
        /// </summary>
        private CLLocationManager? _locationManager;

        /// <summary>
        /// These switches and data are read again at every start and callback, so a change takes
        /// effect on the next StartTracking or region event.
        /// </summary>
        protected abstract bool IsLocationTrackingOn { get; }
        protected abstract float LocationDistanceFilter { get; }
        protected abstract bool IsBeaconMonitoringOn { get; }
        protected abstract bool IsBeaconRangingOn { get; }
        protected abstract bool IsServiceAllowed { get; }
        protected abstract List<Beacon>? BeaconsMeta { get; }
        protected abstract string? ProximityUuid { get; }

        /// <summary>
        /// In the beacon callbacks, sBeaconId is the region identifier, which
        /// PrepareAndStartMonitoringBeaconRegion sets to Beacon.SBeaconId.
        /// </summary>
        protected abstract void LocationUpdated(Coordinates location);
        protected abstract void BeaconInRange(string sBeaconId, CLBeacon iBeacon);
        protected abstract void BeaconInNearRange(string sBeaconId, CLBeacon iBeacon);
        protected abstract void BeaconFound(string sBeaconId, CLRegionState regionState);

        protected ILogger Logger { get; }

        public BaseTrackingService()
        {
            // The logger category is the runtime subclass type, so entries name the concrete
            // service. ILoggerFactory must already be registered in the MvvmCross container when
            // an instance is built.
            Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());
        }

        // Start or stop Location Tracking, Beacon Tracking or both
        public void StartTracking()
        {
            // When the subclass reports the service as not allowed, nothing changes, including any
            // tracking already running.
            if (!IsServiceAllowed)
            {
                return;
            }

            // Both steps call InitializeLocationManager, so whichever runs first creates the
            // shared manager.
            StartLocationTracking();
            StartBeaconTracking();
        }
        public void StopTracking()
        {
            // Uses the same gate as StartTracking, so while not allowed this call leaves the
            // manager and its regions as they are.
            if (!IsServiceAllowed)
            {
                return;
            }

            StopLocationTracking();
            StopBeaconTracking();
            // Runs last because both stop steps need the manager to still exist.
            DisposeLocationManager();
        }

        // Managing Location Manager instance
        private void InitializeLocationManager()
        {
            // Reusing one manager keeps regions and location updates started by either step on the
            // same instance.
            if (_locationManager is null)
            {
                _locationManager = new CLLocationManager
                {
                    Delegate = this
                };
                // Authorization is requested only when a manager is created: on first start and
                // again after each StopTracking.
                _locationManager.RequestAlwaysAuthorization();

                Log("InitializeLocationManager");
            }
        }
        private void DisposeLocationManager()
        {
            Log("DisposeLocationManager");

            if (_locationManager is null)
            {
                return;
            }

            try
            {
                // Detaching the delegate first means no more CoreLocation callbacks reach this
                // object once the reference is dropped.
                _locationManager.Delegate = null;
                _locationManager = null;
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail to DisposeLocationManager, ignore {ex}");
            }
        }

        // Location Tracking
        private void StartLocationTracking()
        {
            Log("StartUpdatingLocation");

            // When the flag is off this also stops location updates, so a restart with tracking
            // disabled turns them off.
            if (!ShouldLocationTrackingContinue())
            {
                return;
            }

            try
            {
                InitializeLocationManager();

                // The ! relies on InitializeLocationManager having just assigned the field.
                // Background updates with no automatic pausing keep fixes arriving while the app
                // is not in the foreground.
                _locationManager!.AllowsBackgroundLocationUpdates = true;
                _locationManager!.PausesLocationUpdatesAutomatically = false;
                _locationManager!.DesiredAccuracy = CLLocation.AccurracyBestForNavigation;
                // This is the distance in meters the device must move before a new update arrives.
                _locationManager!.DistanceFilter = LocationDistanceFilter;
                _locationManager!.ActivityType = CLActivityType.Fitness;
                _locationManager!.StartUpdatingLocation();
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so StartTracking still goes on to beacon
                // tracking.
                Log($"fail to StartUpdatingLocation, ignore {ex}");
            }
        }
        private bool ShouldLocationTrackingContinue()
        {
            if (!IsLocationTrackingOn)
            {
                Log("ShouldLocationTrackingContinue.Off");
                StopLocationTracking();
                return false;
            }

            Log("ShouldLocationTrackingContinue.On");
            return true;
        }
        private void StopLocationTracking()
        {
            Log("StopLocationTracking");

            if (_locationManager is null)
            {
                return;
            }

            try
            {
                // Reverses the background settings from StartLocationTracking. The manager itself
                // is kept for beacon monitoring.
                _locationManager.AllowsBackgroundLocationUpdates = false;
                _locationManager.PausesLocationUpdatesAutomatically = true;
                _locationManager.StopUpdatingLocation();
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail to StopLocationTracking, ignore {ex}");
            }
        }

        public override void Failed(CLLocationManager manager, Foundation.NSError error)
        {
            Log($"Failed: location update failed with {error}");
        }
        public override void LocationsUpdated(CLLocationManager manager, CLLocation[]? locations)
        {
            if (locations is null || locations.Length == 0)
            {
                return;
            }

            // CoreLocation delivers each batch oldest first, so only the last element, the newest
            // fix, is passed on and the earlier ones are dropped.
            var location = locations.Last().ToCoordinates();

            LocationUpdated(location);
        }

        // Beacon Tracking
        private void StartBeaconTracking()
        {
            Log("StartBeaconTracking");

            if (!ShouldBeaconTrackingContinue())
            {
                return;
            }

            try
            {
                InitializeLocationManager();
                // Clears the regions from any previous start, so repeated StartTracking calls do
                // not pile up duplicate regions.
                ClearBeaconRegions();

                // A beacon whose data cannot be parsed is skipped inside
                // PrepareAndStartMonitoringBeaconRegion, and the loop continues.
                foreach (var beacon in this.BeaconsMeta!.ToList())
                {
                    PrepareAndStartMonitoringBeaconRegion(beacon);
                }
            }
            catch (Exception ex)
            {
                Log($"fail to start beacon scanning, ignore {ex}");
            }
        }
        private bool ShouldBeaconTrackingContinue()
        {
            // Any one of these turns beacon tracking off instead: monitoring disabled, a blank
            // UUID, or a null or empty beacon list.
            if (!IsBeaconMonitoringOn || string.IsNullOrWhiteSpace(ProximityUuid) || BeaconsMeta == null || BeaconsMeta.Count == 0)
            {
                Log("ShouldBeaconMonitoringContinue.StopBeaconMonitoring");
                StopBeaconTracking();
                return false;
            }

            Log("ShouldBeaconMonitoringContinue.ON");
            return true;
        }
        private void StopBeaconTracking()
        {
            Log("StopMonitoring");

            // Without a manager there are no regions to stop.
            if (_locationManager is null)
            {
                return;
            }

            try
            {
                ClearBeaconRegions();
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail to stop beacon monitoring, ignore {ex}");
            }
        }
        private void ClearBeaconRegions()
        {
            Log("ClearBeaconRegions");

            if (_locationManager is null)
            {
                return; //nothing to clear
            }

            try
            {
                // Only beacon regions can be ranged, so only those are passed to
                // StopRangingBeacons.
                if (_locationManager.RangedRegions?.ToArray() is var rangedRegions && rangedRegions != null && rangedRegions.Length != 0)
                {
                    foreach (var region in rangedRegions)
                    {
                        if (region is CLBeaconRegion beaconRegion)
                        {
                            _locationManager.StopRangingBeacons(beaconRegion);
                        }
                    }
                }
                if (_locationManager.MonitoredRegions?.ToArray() is var monitoredRegions && monitoredRegions != null && monitoredRegions.Length != 0)
                {
                    foreach (var region in monitoredRegions)
                    {
                        // Every CLRegion passes this check, so all regions monitored by this
                        // manager are stopped, not only beacon ones.
                        if (region is CLRegion beaconRegion)
                        {
                            _locationManager.StopMonitoring(beaconRegion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail to ClearBeaconRegions, ignore {ex}");
            }
        }
        private void PrepareAndStartMonitoringBeaconRegion(Beacon beacon)
        {
            Log($"PrepareAndStartMonitoringBeaconRegion: {beacon}");

            try
            {
                // Example: "300_12" splits into major 300 and minor 12. A value without '_' throws
                // at index 1, and the catch below logs it and skips the beacon. Parts that are not
                // numbers or exceed 65535 fail TryParse, and the beacon is skipped without a log
                // entry.
                var iBeaconMajorMinor = beacon.IBeaconMajorMinor.Split('_');

                var isValidMajor = ushort.TryParse(iBeaconMajorMinor[0], out var major);
                var isValidMinor = ushort.TryParse(iBeaconMajorMinor[1], out var minor);

                if (isValidMajor && isValidMinor)
                {
                    // The region identifier is the beacon's SBeaconId, which every later callback
                    // reports as the beacon key. Entry and exit notifications drive RegionEntered
                    // and RegionLeft.
                    var region = new CLBeaconRegion(new Foundation.NSUuid(ProximityUuid), major, minor, beacon.SBeaconId)
                    {
                        NotifyOnExit = true,
                        NotifyOnEntry = true,
                    };

                    StartMonitoringBeaconRegion(region);
                }
            }
            catch (Exception ex)
            {
                Log($"fail to start beacon scanning, ignore {ex}");
            }
        }
        private void StartMonitoringBeaconRegion(CLRegion region)
        {
            // Monitoring starts before the state request. The request makes DidDetermineState
            // report Inside for a region the device is already in, without waiting for an entry
            // event.
            _locationManager!.StartMonitoring(region);
            _locationManager.RequestState(region);     // it starts ranging pulses when region is entered
        }
        private void BeaconFoundInRegion(CLRegion region, CLRegionState regionState)
        {
            if (region is CLBeaconRegion clBeaconRegion)
            {
                // This is the SBeaconId set in PrepareAndStartMonitoringBeaconRegion.
                var beaconKey = clBeaconRegion.Identifier;
                BeaconFound(beaconKey, regionState);
            }
        }
        private void StartRangingBeacons(CLRegion region)
        {
            // Ranging happens only when the subclass enables it. Monitoring and BeaconFound still
            // work without it.
            if (!IsBeaconRangingOn)
            {
                Log("Ranging Beacons is disabled");
                return;
            }

            if (region is CLBeaconRegion clBeaconRegion)
            {
                _locationManager!.StartRangingBeacons(clBeaconRegion);
            }
        }
        private void StopRangingBeacons(CLRegion region)
        {
            // This check is also gated, so with ranging disabled the method returns without
            // stopping ranging that is already running.
            if (!IsBeaconRangingOn)
            {
                Log("Ranging Beacons is disabled");
                return;
            }

            if (region is CLBeaconRegion clBeaconRegion)
            {
                _locationManager!.StopRangingBeacons(clBeaconRegion);
            }
        }

        public override void RegionLeft(CLLocationManager manager, CLRegion region)
        {
            Log($"RegionLeft: {region}");
            try
            {
                // Leaving a region stops ranging, but monitoring continues, so a later entry is
                // still reported.
                StopRangingBeacons(region);
            }
            catch (Exception ex)
            {
                Log($"fail RegionLeft, ignore {ex}");
            }
        }
        public override void RegionEntered(CLLocationManager manager, CLRegion region)
        {
            Log($"RegionEntered: {region}");
            try
            {
                // Restarting monitoring requests the state again, so DidDetermineState runs for
                // this region and reports the beacon through BeaconFound.
                StartMonitoringBeaconRegion(region);
                StartRangingBeacons(region);
            }
            catch (Exception ex)
            {
                Log($"fail RegionEntered, ignore {ex}");
            }
        }

        public override void DidRangeBeacons(CLLocationManager manager, CLBeacon[]? beacons, CLBeaconRegion region)
        {
            Log($"DidRangeBeacons: {region}; beacons: {beacons}");
            try
            {
                // Only the first ranged beacon is used, and it is identified by the region
                // identifier rather than its major and minor.
                var beacon = beacons?.FirstOrDefault();
                if (beacon != null)
                {
                    var proximity = beacon.Proximity;
                    var beaconId = region.Identifier;
                    Log($"RangeBeaconsInRegion: {beacon}, proximity: {proximity}");
                    BeaconInRange(beaconId, beacon);

                    // Ranging ends at Near or Immediate, so BeaconInNearRange fires once per
                    // approach. Far or Unknown keep ranging and keep producing BeaconInRange. A
                    // later entry or Inside state starts ranging again.
                    if (proximity == CLProximity.Near || proximity == CLProximity.Immediate)
                    {
                        BeaconInNearRange(beaconId, beacon);
                        StopRangingBeacons(region);
                    }
                }
                else
                {
                    Log($"DidRangeBeacons: beacon is NULL, region: {region}");
                }
            }
            catch (Exception ex)
            {
                Log($"fail DidRangeBeacons, ignore {ex}");
            }
        }
        public override void DidDetermineState(CLLocationManager manager, CLRegionState state, CLRegion region)
        {
            Log($"DidDetermineState: {state}; region: {region}");
            try
            {
                switch (state)
                {
                    case CLRegionState.Unknown:
                        Log($"Unknown State; region: {region}");
                        break;
                    // Inside reports the beacon and starts ranging, Outside stops ranging, and
                    // Unknown only logs.
                    case CLRegionState.Inside:
                        BeaconFoundInRegion(region, state);
                        StartRangingBeacons(region);
                        break;
                    case CLRegionState.Outside:
                        StopRangingBeacons(region);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log($"fail DidRangeBeacons, ignore {ex}");
            }
        }

        /// <summary>
        /// The authorization and monitoring status callbacks only log and change no state.
        /// </summary>
        public override void AuthorizationChanged(CLLocationManager manager, CLAuthorizationStatus status)
        {
            Log($"AuthorizationChanged: {status}");
        }
        public override void DidStartMonitoringForRegion(CLLocationManager manager, CLRegion region)
        {
            Log($"DidStartMonitoringForRegion: {region}");
        }
        public override void RangingBeaconsDidFailForRegion(CLLocationManager manager, CLBeaconRegion region, Foundation.NSError error)
        {
            Log($"RangingBeaconsDidFailForRegion: {region}; error: {error}");
        }
        public override void MonitoringFailed(CLLocationManager manager, CLRegion region, Foundation.NSError error)
        {
            Log($"MonitoringFailed: {region}; error: {error}");
        }

        /// <summary>
        /// Everything is logged at trace level, including the exceptions swallowed in the start
        /// paths and region callbacks.
        /// </summary>
        protected void Log(string message)
        {
            Logger.LogTrace(message);
        }
    }
}
