// Stand-in for the Java side of the AltBeacon library (org.altbeacon.beacon), which binding 001 binds
// and which can't be had here: the beacon manager, parser, region, identifier and beacon that the app
// calls. The manager reads the beacons in range of the device (Android.Bluetooth.BluetoothBeacon)
// with its parsers: monitoring tells the monitor notifiers when a region's beacon comes into range or
// goes out of it (and a region's state when asked), ranging tells the range notifiers the region's
// beacons in range; both when ranging or monitoring starts and as the beacons in range change. The
// foreground scanning notification is posted, under its id, while foreground scanning is on.
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Org.Altbeacon.Beacon
{
    [Register("org/altbeacon/beacon/BeaconManager")]
    public sealed class BeaconManager
    {
        private const int Outside = 0;
        private const int Inside = 1;
        private static BeaconManager _instance;

        private readonly Context _application;
        private readonly List<object> _parsers = new() { new BeaconParser().SetBeaconLayout("m:2-3=beac,i:4-19,i:20-21,i:22-23,p:24-24,d:25-25") };
        private readonly List<Region> _monitored = new();
        private readonly List<Region> _ranged = new();
        private readonly HashSet<string> _inside = new();
        private readonly List<Java.Lang.Object> _monitorNotifiers = new();
        private readonly List<Java.Lang.Object> _rangeNotifiers = new();
        private int _foregroundNotificationId;

        private BeaconManager(Context application)
        {
            _application = application;
            BluetoothBeacon.RangeChanged += (_, _) => Scan();
        }

        /// <summary>The one manager of the application (one runs in the process, as on a device).</summary>
        public static BeaconManager GetInstanceForApplication(Context context)
        {
            if (_instance?._application != Application.Context)
                _instance = new BeaconManager(Application.Context);
            return _instance;
        }

        public List<object> GetBeaconParsers() => _parsers;

        /// <summary>No consumer binds to the manager here.</summary>
        public bool IsAnyConsumerBound() => false;

        public List<Region> GetMonitoredRegions() => _monitored;

        public List<Region> GetRangedRegions() => _ranged;

        public void AddMonitorNotifier(Java.Lang.Object notifier) => _monitorNotifiers.Add(notifier);

        public void AddRangeNotifier(Java.Lang.Object notifier) => _rangeNotifiers.Add(notifier);

        public void RemoveAllMonitorNotifiers() => _monitorNotifiers.Clear();

        public void RemoveAllRangeNotifiers() => _rangeNotifiers.Clear();

        public void EnableForegroundServiceScanning(Notification notification, int notificationId)
        {
            _foregroundNotificationId = notificationId;
            Notifications.Notify(notificationId, notification);
        }

        public void DisableForegroundServiceScanning() => Notifications.Cancel(_foregroundNotificationId);

        /// <summary>Monitors the region, in place of one of the same unique id, whose state it keeps.</summary>
        public void StartMonitoring(Region region)
        {
            _monitored.RemoveAll(r => r.GetUniqueId() == region.GetUniqueId());
            _monitored.Add(region);
            Scan();
        }

        public void StopMonitoring(Region region)
        {
            _monitored.Remove(region);
            _inside.Remove(region.GetUniqueId());
        }

        public void RequestStateForRegion(Region region)
            => _monitorNotifiers.ToList().ForEach(n => JavaSide.Call(n, "didDetermineStateForRegion", Detected().Any(region.Matches) ? Inside : Outside, region));

        public void StartRangingBeacons(Region region)
        {
            if (!_ranged.Contains(region))
                _ranged.Add(region);
            Scan();
        }

        public void StopRangingBeacons(Region region) => _ranged.Remove(region);

        private NotificationManager Notifications => (NotificationManager)_application.GetSystemService(Context.NotificationService);

        /// <summary>The beacons in range that a parser of the manager reads: an iBeacon layout reads the iBeacon frames.</summary>
        private List<Beacon> Detected()
            => _parsers.OfType<BeaconParser>().Any(p => p.ReadsIBeacon)
                ? BluetoothBeacon.InRange().Where(b => b.ProximityUuid != null).Select(b => new Beacon(b)).ToList()
                : new List<Beacon>();

        /// <summary>A scan: each monitored region entered or left is told, and each ranged region's beacons.</summary>
        private void Scan()
        {
            var detected = Detected();
            foreach (var region in _monitored.ToList())
            {
                var inside = detected.Any(region.Matches);
                if (inside ? !_inside.Add(region.GetUniqueId()) : !_inside.Remove(region.GetUniqueId()))
                    continue;
                foreach (var notifier in _monitorNotifiers.ToList())
                {
                    JavaSide.Call(notifier, inside ? "didEnterRegion" : "didExitRegion", region);
                    JavaSide.Call(notifier, "didDetermineStateForRegion", inside ? Inside : Outside, region);
                }
            }
            foreach (var region in _ranged.ToList())
                _rangeNotifiers.ToList().ForEach(n => JavaSide.Call(n, "didRangeBeaconsInRegion", detected.Where(region.Matches).ToList(), region));
        }
    }

    [Register("org/altbeacon/beacon/BeaconParser")]
    public sealed class BeaconParser
    {
        private string _layout;

        /// <summary>The iBeacon layout matches the manufacturer data code 0215.</summary>
        internal bool ReadsIBeacon => _layout?.Contains("m:2-3=0215") == true;

        public BeaconParser SetBeaconLayout(string beaconLayout)
        {
            _layout = beaconLayout;
            return this;
        }
    }

    /// <summary>A beacon identifier in its plain text form: a UUID in lower case, a number in decimal.</summary>
    [Register("org/altbeacon/beacon/Identifier")]
    public sealed class Identifier
    {
        private readonly string _value;

        internal Identifier(string value)
        {
            _value = int.TryParse(value, out var number) ? number.ToString() : value.ToLowerInvariant();
        }

        public static Identifier Parse(string stringValue) => new(stringValue);

        public override bool Equals(object obj) => obj is Identifier other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value;
    }

    /// <summary>Beacons matching up to three identifiers; a null identifier matches any value.</summary>
    [Register("org/altbeacon/beacon/Region")]
    public sealed class Region
    {
        private readonly string _uniqueId;
        private readonly Identifier[] _ids;

        public Region(string uniqueId, Identifier id1, Identifier id2, Identifier id3)
        {
            _uniqueId = uniqueId;
            _ids = new[] { id1, id2, id3 };
        }

        public string GetUniqueId() => _uniqueId;

        internal bool Matches(Beacon beacon) => _ids.Zip(beacon.Ids).All(p => p.First == null || p.First.Equals(p.Second));

        public override string ToString() => $"id1: {_ids[0]} id2: {_ids[1]} id3: {_ids[2]}";
    }

    /// <summary>A beacon as an iBeacon frame reads: its UUID, major and minor, and its distance.</summary>
    [Register("org/altbeacon/beacon/Beacon")]
    public sealed class Beacon
    {
        private readonly BluetoothBeacon _beacon;

        internal Beacon(BluetoothBeacon beacon)
        {
            _beacon = beacon;
            Ids = new[] { new Identifier(beacon.ProximityUuid), new Identifier(beacon.Major.ToString()), new Identifier(beacon.Minor.ToString()) };
        }

        internal Identifier[] Ids { get; }

        public double GetDistance() => _beacon.Distance;

        public Identifier GetId2() => Ids[1];

        public Identifier GetId3() => Ids[2];

        public override string ToString() => $"id1: {Ids[0]} id2: {Ids[1]} id3: {Ids[2]}";
    }
}
