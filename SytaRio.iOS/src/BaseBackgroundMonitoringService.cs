/*
 * Watches iBeacon regions through CoreLocation and tells a subclass, through BeaconFound, which
 * beacon was found while the app is not active. Subclasses supply the on/off switches, the
 * proximity UUID and the beacon list. StartMonitoring and RestartMonitoring check these, create a
 * single CLLocationManager with this object as its delegate, and register one CLBeaconRegion per
 * beacon. Delegate callbacks do the rest: an Inside state, or ranging at Immediate or Near
 * proximity, reports the beacon by its region identifier, and ranging is kept alive with a UIKit
 * background task keyed by that identifier. Failures are logged and swallowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLocation;
using Foundation;
using SytaRio.Core.Entities;
using MvvmCross;
using MvvmCross.Platforms.Ios;
using UIKit;
using Microsoft.Extensions.Logging;

namespace SytaRio.iOS;

public abstract class BaseBackgroundMonitoringService : CLLocationManagerDelegate
{
    /// <summary>
    /// Maps a region identifier (the beacon's SBeaconId) to its UIKit background task id.
    /// BeginBackgroundTask and EndBackgroundTask keep at most one entry per identifier, and
    /// StopBackgroundTasks ends whatever is left.
    /// </summary>
    private Dictionary<string, nint> _backgroundTasks = new Dictionary<string, nint>();
    /// <summary>
    /// Null until InitializeLocationManager runs, and set back to null by StopMonitoring, so the
    /// next start creates a new manager and requests authorization again.
    /// </summary>
    private CLLocationManager _locationManager;

    protected abstract bool IsMonitoringOn { get; }

    protected abstract bool IsServiceAllowed { get; }

    protected abstract List<Beacon> BeaconsMeta { get; }

    protected abstract string ProximityUuid { get; }

    protected abstract void BeaconFound(string sBeaconId);

    /// <summary>
    /// When this is true, state requests, ranging and reporting are all skipped, so beacons are
    /// only acted on while the app is inactive or in the background.
    /// </summary>
    protected bool IsAppActive => UIApplication.SharedApplication.ApplicationState == UIApplicationState.Active;

    protected ILogger Logger { get; }

    /// <summary>
    /// The logger factory is resolved from the MvvmCross container at construction, so it must be
    /// registered before any subclass is created. The log category is the concrete subclass type.
    /// </summary>
    public BaseBackgroundMonitoringService() => Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());

    public void StartMonitoring()
    {
        Log(nameof(StartMonitoring));
        if (!ShouldMonitoringContinue()) return;
        // Passing true makes a full start clear every region the manager reports and end any
        // pending tasks before registering. RestartMonitoring skips that step and registers on top
        // of the existing regions.
        InitMonitoring(true);
    }

    public void RestartMonitoring()
    {
        Log(nameof(RestartMonitoring));
        if (!ShouldMonitoringContinue()) return;
        InitMonitoring();
    }

    private void InitMonitoring(bool clearRegions = false)
    {
        Log($"{nameof(InitMonitoring)}. clearRegions: {clearRegions}");
        try
        {
            InitializeLocationManager();

            if (clearRegions)
            {
                ClearBeaconRegions();
                StopBackgroundTasks();
            }

            // Iterates a copy of the list. Each beacon is parsed and registered in its own try
            // block, so one bad entry does not stop the others.
            foreach (var beacon in BeaconsMeta.ToList())
                PrepareAndStartMonitoring(beacon);
        }
        catch (Exception e)
        {
            Log($"fail to InitMonitoring, ignore {e}");
        }
    }

    private bool ShouldMonitoringContinue()
    {
        // The checks short-circuit in order, so BeaconsMeta is tested for null before Count is
        // read. Any failing condition tears monitoring down completely, so turning a switch off
        // and calling either start method stops everything.
        if (!IsServiceAllowed ||
            !IsMonitoringOn ||
            string.IsNullOrWhiteSpace(ProximityUuid) ||
            BeaconsMeta == null ||
            BeaconsMeta.Count == 0)
        {
            Log("ShouldMonitoringContinue.StopMonitoring");
            StopMonitoring();
            return false;
        }

        Log("ShouldMonitoringContinue.ON");
        return true;
    }

    private void InitializeLocationManager()
    {
        if (_locationManager is null)
        {
            _locationManager = new CLLocationManager { Delegate = this };
            // Always authorization is requested once per new manager; the outcome is only logged,
            // in AuthorizationChanged.
            _locationManager.RequestAlwaysAuthorization();
            Log(nameof(InitializeLocationManager));
        }
    }

    public void StopMonitoring()
    {
        Log(nameof(StopMonitoring));
        // A service that was never started, or is already stopped, has nothing to clear.
        if (_locationManager is null) return;
        try
        {
            ClearBeaconRegions();
            StopBackgroundTasks();
        }
        catch (Exception e)
        {
            Logger.LogError($"Fail to stop beacon monitoring, ignore {e}");
        }

        // The delegate is detached before the reference is dropped, so the discarded manager no
        // longer calls back into this object.
        _locationManager.Delegate = null;
        _locationManager = null;
    }

    private void StopBackgroundTasks()
    {
        Log(nameof(StopBackgroundTasks));
        if (_backgroundTasks.Any())
        {
            // The dictionary is copied with ToList because EndBackgroundTask removes entries while
            // this loop runs.
            foreach (var backgroundTask in _backgroundTasks.ToList())
            {
                EndBackgroundTask(backgroundTask.Key);
            }
        }
    }

    private void ClearBeaconRegions()
    {
        Log(nameof(ClearBeaconRegions));
        if (_locationManager is null) return;

        try
        {
            // Both region sets are copied to arrays, and a null set counts as empty. Only
            // CLBeaconRegion items can be given to StopRangingBeacons, while monitored regions of
            // any CLRegion type are stopped.
            foreach (var item in _locationManager.RangedRegions?.ToArray() ?? Array.Empty<NSObject>())
            {
                if (item is CLBeaconRegion region)
                {
                    _locationManager.StopRangingBeacons(region);
                }
            }

            foreach (var item in _locationManager.MonitoredRegions?.ToArray() ?? Array.Empty<NSObject>())
            {
                if (item is CLRegion region)
                {
                    _locationManager.StopMonitoring(region);
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogError($"Fail to ClearBeaconRegions, ignore {e}");
        }
    }

    private void PrepareAndStartMonitoring(Beacon beacon)
    {
        Log($"PrepareAndStartMonitoring: {beacon}");

        try
        {
            // IBeaconMajorMinor is expected as "major_minor", e.g. "12_345" gives major 12, minor
            // 345. A value with no underscore throws on parts[1] and the beacon is skipped via
            // the catch; values outside 0–65535 fail parsing and are skipped silently.
            var parts = beacon.IBeaconMajorMinor.Split('_');
            var isMajor = ushort.TryParse(parts[0], out var major);
            // Only the first two parts are read, so "1_2_3" gives major 1 and minor 2.
            var isMinor = ushort.TryParse(parts[1], out var minor);

            // If either part fails to parse, the beacon is skipped without a log entry.
            if (isMajor && isMinor)
            {
                // The region matches the exact UUID, major and minor. Its identifier, SBeaconId,
                // is what the later callbacks report and use as the background-task key.
                var region = new CLBeaconRegion(uuid: new(ProximityUuid), major: major, minor: minor, identifier: beacon.SBeaconId)
                {
                    NotifyOnExit = true,
                    NotifyOnEntry = true
                };

                StartMonitoringBeaconRegion(region);
            }
        }
        catch (Exception e)
        {
            Log($"fail to start beacon scanning, ignore {e}");
        }
    }

    /// <summary>
    /// In the foreground the region is only registered. When the app is not active, RequestState
    /// also makes CoreLocation call DidDetermineState with the current state, without waiting for a
    /// boundary crossing.
    /// </summary>
    private void StartMonitoringBeaconRegion(CLRegion region)
    {
        _locationManager.StartMonitoring(region);
        if (IsAppActive) return;
        _locationManager.RequestState(region);
    }

    private void BeaconFoundInRegion(CLRegion region)
    {
        if (IsAppActive) return;

        if (region is CLBeaconRegion beaconRegion)
        {
            var sBeaconId = beaconRegion.Identifier;
            BeaconFound(sBeaconId);
        }
    }

    /// <summary>
    /// Ranging starts only when the app is not active. The background task lets ranging continue,
    /// and its expiration handler ends the task under the same identifier so the dictionary entry
    /// is removed.
    /// </summary>
    private void StartRangingBeacons(CLRegion region)
    {
        if (IsAppActive) return;

        if (region is CLBeaconRegion beaconRegion)
        {
            _locationManager.StartRangingBeacons(beaconRegion);

            var sBeaconId = beaconRegion.Identifier;
            BeginBackgroundTask(sBeaconId, () =>
            {
                Log("BackgroundTaskExpiration: " + sBeaconId);
                EndBackgroundTask(sBeaconId);
            });
        }
    }

    private void StopRangingBeacons(CLRegion region)
    {
        // Unlike starting, stopping runs whatever the app state is, and it ends the matching
        // background task.
        if (region is CLBeaconRegion beaconRegion)
        {
            _locationManager.StopRangingBeacons(beaconRegion);
            EndBackgroundTask(beaconRegion.Identifier);
        }
    }

    #region CLLocationManagerDelegate

    public override void RegionLeft(CLLocationManager manager, CLRegion region)
    {
        Log($"{nameof(RegionLeft)}: {region}");
        try
        {
            StopRangingBeacons(region);
        }
        catch (Exception e)
        {
            Log($"fail {nameof(RegionLeft)}, ignore {e}");
        }
    }

    public override void RegionEntered(CLLocationManager manager, CLRegion region)
    {
        Log($"{nameof(RegionEntered)}: {region}");
        try
        {
            // In the background this both requests state and starts ranging, so one entry can
            // report the beacon twice: through DidDetermineState with Inside, and through ranging.
            StartMonitoringBeaconRegion(region);
            StartRangingBeacons(region);
        }
        catch (Exception e)
        {
            Log($"fail {nameof(RegionEntered)}, ignore {e}");
        }
    }

    public override void DidRangeBeacons(CLLocationManager manager, CLBeacon[] beacons, CLBeaconRegion region)
    {
        Log($"{nameof(DidRangeBeacons)}: {region}; beacons: {beacons}");
        try
        {
            // Only the first ranged beacon is looked at. A null or empty array logs instead.
            var beacon = beacons?.FirstOrDefault();
            if (beacon != null)
            {
                var proximity = beacon.Proximity;
                var sBeaconId = region.Identifier;

                Log($"RangeBeaconsInRegion: {beacon}, proximity: {proximity}");
                // Immediate and Near both report the beacon and then stop ranging, which ends its
                // task. Far and Unknown leave ranging running, so later callbacks can still report
                // until the region is left or the task expires.
                if (proximity == CLProximity.Immediate)
                {
                    BeaconFoundInRegion(region);
                    StopRangingBeacons(region);
                }
                else if (proximity == CLProximity.Near)
                {
                    BeaconFoundInRegion(region);
                    StopRangingBeacons(region);
                }
            }
            else
            {
                Log($"{nameof(DidRangeBeacons)}: beacon is NULL, region: {region}");
            }
        }
        catch (Exception e)
        {
            Log($"fail {nameof(DidRangeBeacons)}, ignore {e}");
        }
    }

    public override void DidDetermineState(CLLocationManager manager, CLRegionState state, CLRegion region)
    {
        Log($"{nameof(DidDetermineState)}: {state}; region: {region}");
        try
        {
            switch (state)
            {
                case CLRegionState.Unknown:
                    Log($"{nameof(CLRegionState.Unknown)} State; region: {region}");
                    break;
                case CLRegionState.Inside:
                    // Inside reports straight away, with no ranging and no proximity check.
                    BeaconFoundInRegion(region);
                    break;
                case CLRegionState.Outside:
                    StopRangingBeacons(region);
                    break;
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Log($"fail {nameof(DidRangeBeacons)}, ignore {e}");
        }
    }

    public override void AuthorizationChanged(CLLocationManager manager, CLAuthorizationStatus status)
    {
        Log($"{nameof(AuthorizationChanged)}: {status}");
    }

    public override void DidStartMonitoringForRegion(CLLocationManager manager, CLRegion region)
    {
        Log($"{nameof(DidStartMonitoringForRegion)}: {region}");
    }

    public override void RangingBeaconsDidFailForRegion(CLLocationManager manager, CLBeaconRegion region, NSError error)
    {
        Log($"{nameof(RangingBeaconsDidFailForRegion)}: {region}; error: {error}");
    }

    public override void Failed(CLLocationManager manager, NSError error)
    {
        Log($"{nameof(Failed)}: {error}");

    }

    public override void MonitoringFailed(CLLocationManager manager, CLRegion region, NSError error)
    {
        Log($"{nameof(MonitoringFailed)}: {region}; error: {error}");
    }

    #endregion


    /// <summary>
    /// Every message from this service, including caught exceptions, goes out at trace level.
    /// </summary>
    protected void Log(string message)
    {
        Logger.LogTrace(message);
    }

    private void BeginBackgroundTask(string sBeaconId, Action expirationAction)
    {
        // Any existing task for the same identifier is ended first, so the ContainsKey check then
        // passes and a new task replaces the old one. If BeginBackgroundTask throws, nothing is
        // recorded.
        EndBackgroundTask(sBeaconId);

        if (!_backgroundTasks.ContainsKey(sBeaconId))
        {
            try
            {
                nint backgroundTask = UIApplication.SharedApplication.BeginBackgroundTask(sBeaconId, expirationAction);
                _backgroundTasks.Add(sBeaconId, backgroundTask);
            }
            catch (Exception e)
            {
                Log($"fail BeginBackgroundTask, ignore {e}");
            }
        }
    }

    private void EndBackgroundTask(string sBeaconId)
    {
        if (_backgroundTasks.ContainsKey(sBeaconId))
        {
            nint backgroundTask = _backgroundTasks[sBeaconId];
            // The entry is removed before the task is ended, so it is gone even if ending the task
            // throws.
            _backgroundTasks.Remove(sBeaconId);

            try
            {
                UIApplication.SharedApplication.EndBackgroundTask(backgroundTask);
            }
            catch (Exception e)
            {
                Log($"fail EndBackgroundTask, ignore {e}");
            }
        }
    }
}
