// Stand-in for CoreLocation (.NET for iOS): coordinates, locations, regions and beacons keep their
// values; a location manager keeps its settings, the regions it monitors and ranges, and hands its
// delegate and events whatever the host reports as the device's position, authorization and beacons.
using Foundation;

namespace CoreLocation
{
    public enum CLAuthorizationStatus
    {
        NotDetermined = 0,
        Restricted,
        Denied,
        AuthorizedAlways,
        AuthorizedWhenInUse,
    }

    public enum CLRegionState : long
    {
        Unknown,
        Inside,
        Outside,
    }

    public enum CLProximity : long
    {
        Unknown,
        Immediate,
        Near,
        Far,
    }

    public enum CLActivityType : long
    {
        Other = 1,
        AutomotiveNavigation,
        Fitness,
        OtherNavigation,
        Airborne,
    }

    public struct CLLocationCoordinate2D
    {
        public double Latitude;
        public double Longitude;

        public CLLocationCoordinate2D(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }

    public class CLLocation : NSObject
    {
        public const double AccurracyBestForNavigation = -2;
        public const double AccuracyBest = -1;

        public CLLocation(double latitude, double longitude)
        {
            Coordinate = new CLLocationCoordinate2D(latitude, longitude);
            Timestamp = NSDate.Now;
        }

        public CLLocationCoordinate2D Coordinate { get; }

        public NSDate Timestamp { get; }
    }

    public class CLRegion : NSObject
    {
        public CLRegion(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }

        public bool NotifyOnEntry { get; set; } = true;

        public bool NotifyOnExit { get; set; } = true;

        public override string Description => $"{GetType().Name} {Identifier}";
    }

    public class CLBeaconRegion : CLRegion
    {
        public CLBeaconRegion(NSUuid uuid, ushort major, ushort minor, string identifier) : base(identifier)
        {
            Uuid = uuid;
            Major = new NSNumber(major);
            Minor = new NSNumber(minor);
        }

        public NSUuid Uuid { get; }

        public NSNumber Major { get; }

        public NSNumber Minor { get; }
    }

    /// <summary>A beacon in range: which one it is and how near, as the device measured it.</summary>
    public class CLBeacon : NSObject
    {
        public CLBeacon(NSUuid uuid, NSNumber major, NSNumber minor, CLProximity proximity, double accuracy, nint rssi)
        {
            Uuid = uuid;
            Major = major;
            Minor = minor;
            Proximity = proximity;
            Accuracy = accuracy;
            Rssi = rssi;
        }

        public NSUuid Uuid { get; }

        public NSNumber Major { get; }

        public NSNumber Minor { get; }

        public CLProximity Proximity { get; }

        public double Accuracy { get; }

        public nint Rssi { get; }
    }

    public class CLLocationsUpdatedEventArgs : EventArgs
    {
        public CLLocationsUpdatedEventArgs(CLLocation[] locations)
        {
            Locations = locations;
        }

        public CLLocation[] Locations { get; }
    }

    public class CLAuthorizationChangedEventArgs : EventArgs
    {
        public CLAuthorizationChangedEventArgs(CLAuthorizationStatus status)
        {
            Status = status;
        }

        public CLAuthorizationStatus Status { get; }
    }

    /// <summary>What a location manager tells its delegate; each does nothing unless overridden.</summary>
    public class CLLocationManagerDelegate : NSObject
    {
        public virtual void LocationsUpdated(CLLocationManager manager, CLLocation[] locations)
        {
        }

        public virtual void Failed(CLLocationManager manager, NSError error)
        {
        }

        public virtual void AuthorizationChanged(CLLocationManager manager, CLAuthorizationStatus status)
        {
        }

        public virtual void RegionEntered(CLLocationManager manager, CLRegion region)
        {
        }

        public virtual void RegionLeft(CLLocationManager manager, CLRegion region)
        {
        }

        public virtual void DidStartMonitoringForRegion(CLLocationManager manager, CLRegion region)
        {
        }

        public virtual void DidDetermineState(CLLocationManager manager, CLRegionState state, CLRegion region)
        {
        }

        public virtual void MonitoringFailed(CLLocationManager manager, CLRegion region, NSError error)
        {
        }

        public virtual void DidRangeBeacons(CLLocationManager manager, CLBeacon[] beacons, CLBeaconRegion region)
        {
        }

        public virtual void RangingBeaconsDidFailForRegion(CLLocationManager manager, CLBeaconRegion region, NSError error)
        {
        }
    }

    /// <summary>
    /// A location manager: keeps its settings and the regions it monitors and ranges. What the device
    /// senses comes from the host, through the static Report methods, to every manager that asked for
    /// it; each tells its delegate and raises its events.
    /// </summary>
    public class CLLocationManager : NSObject
    {
        private static readonly List<WeakReference<CLLocationManager>> Managers = new();
        private static readonly Dictionary<string, CLRegionState> RegionStates = new();
        private readonly List<CLRegion> _monitored = new();
        private readonly List<CLBeaconRegion> _ranged = new();

        public CLLocationManager()
        {
            lock (Managers)
                Managers.Add(new WeakReference<CLLocationManager>(this));
        }

        public event EventHandler<CLLocationsUpdatedEventArgs> LocationsUpdated;

        public event EventHandler<CLAuthorizationChangedEventArgs> AuthorizationChanged;

        public event EventHandler<NSErrorEventArgs> Failed;

        /// <summary>Whether the device has location services on; the host sets it.</summary>
        public static bool LocationServicesEnabled { get; set; } = true;

        /// <summary>The app's location authorization on the device; the host sets it (ReportAuthorization).</summary>
        public static CLAuthorizationStatus Status { get; private set; } = CLAuthorizationStatus.NotDetermined;

        public CLLocationManagerDelegate Delegate { get; set; }

        public double DesiredAccuracy { get; set; } = CLLocation.AccuracyBest;

        public double DistanceFilter { get; set; }

        public CLActivityType ActivityType { get; set; } = CLActivityType.Other;

        public bool AllowsBackgroundLocationUpdates { get; set; }

        public bool PausesLocationUpdatesAutomatically { get; set; } = true;

        public bool IsUpdatingLocation { get; private set; }

        /// <summary>The last location the manager reported.</summary>
        public CLLocation Location { get; private set; }

        public NSSet MonitoredRegions => new NSSet(_monitored.ToArray());

        public NSSet RangedRegions => new NSSet(_ranged.ToArray());

        /// <summary>Whether the device prompts the user for location authorization and has no answer yet.</summary>
        public static bool IsAuthorizationPromptShown { get; private set; }

        /// <summary>
        /// Asks for authorization: while the app's authorization is undecided, the device prompts the
        /// user, whose answer the host reports (ReportAuthorization); a decided one is not asked again.
        /// </summary>
        public void RequestAlwaysAuthorization() => RequestAuthorization();

        public void RequestWhenInUseAuthorization() => RequestAuthorization();

        private static void RequestAuthorization()
        {
            if (Status == CLAuthorizationStatus.NotDetermined)
                IsAuthorizationPromptShown = true;
        }

        public void StartUpdatingLocation() => IsUpdatingLocation = true;

        public void StopUpdatingLocation() => IsUpdatingLocation = false;

        public void StartMonitoring(CLRegion region)
        {
            _monitored.RemoveAll(r => r.Identifier == region.Identifier);
            _monitored.Add(region);
            Delegate?.DidStartMonitoringForRegion(this, region);
        }

        public void StopMonitoring(CLRegion region) => _monitored.RemoveAll(r => r.Identifier == region.Identifier);

        public void StartRangingBeacons(CLBeaconRegion region)
        {
            _ranged.RemoveAll(r => r.Identifier == region.Identifier);
            _ranged.Add(region);
        }

        public void StopRangingBeacons(CLBeaconRegion region) => _ranged.RemoveAll(r => r.Identifier == region.Identifier);

        /// <summary>Asks whether the device is in the region; the answer is what the host last reported for it.</summary>
        public void RequestState(CLRegion region)
        {
            CLRegionState state;
            lock (RegionStates)
                state = RegionStates.GetValueOrDefault(region.Identifier);
            Delegate?.DidDetermineState(this, state, region);
        }

        /// <summary>Done by the host: the device is at the location; managers updating location report it, once the app may know it.</summary>
        public static void ReportLocation(CLLocation location)
        {
            if (Status is not (CLAuthorizationStatus.AuthorizedAlways or CLAuthorizationStatus.AuthorizedWhenInUse))
                return;
            foreach (var manager in Live().Where(m => m.IsUpdatingLocation))
            {
                manager.Location = location;
                var locations = new[] { location };
                manager.Delegate?.LocationsUpdated(manager, locations);
                manager.LocationsUpdated?.Invoke(manager, new CLLocationsUpdatedEventArgs(locations));
            }
        }

        /// <summary>Done by the host: the app's location authorization changes; every manager reports it.</summary>
        public static void ReportAuthorization(CLAuthorizationStatus status)
        {
            IsAuthorizationPromptShown = false;
            Status = status;
            foreach (var manager in Live())
                manager.TellAuthorization();
        }

        /// <summary>Done by the host: the device goes into or out of the region of that identifier; managers monitoring it report it.</summary>
        public static void ReportRegionState(string identifier, CLRegionState state)
        {
            lock (RegionStates)
                RegionStates[identifier] = state;
            foreach (var manager in Live())
            {
                var region = manager._monitored.FirstOrDefault(r => r.Identifier == identifier);
                if (region is null)
                    continue;
                if (state == CLRegionState.Inside && region.NotifyOnEntry)
                    manager.Delegate?.RegionEntered(manager, region);
                if (state == CLRegionState.Outside && region.NotifyOnExit)
                    manager.Delegate?.RegionLeft(manager, region);
                manager.Delegate?.DidDetermineState(manager, state, region);
            }
        }

        /// <summary>Done by the host: the beacons of the region of that identifier are in range; managers ranging it report them.</summary>
        public static void ReportBeacons(string identifier, CLBeacon[] beacons)
        {
            foreach (var manager in Live())
            {
                var region = manager._ranged.FirstOrDefault(r => r.Identifier == identifier);
                if (region is not null)
                    manager.Delegate?.DidRangeBeacons(manager, beacons, region);
            }
        }

        private void TellAuthorization()
        {
            Delegate?.AuthorizationChanged(this, Status);
            AuthorizationChanged?.Invoke(this, new CLAuthorizationChangedEventArgs(Status));
        }

        private static List<CLLocationManager> Live()
        {
            lock (Managers)
            {
                Managers.RemoveAll(m => !m.TryGetTarget(out _));
                return Managers.Select(m => m.TryGetTarget(out var manager) ? manager : null).Where(m => m is not null).ToList();
            }
        }
    }
}
