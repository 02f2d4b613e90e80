// Stand-in for the native side of the Melvitix iOS beacon SDK, the Objective-C library that
// Melvitix.Ios binds and that is not in the repository: the classes whose messages the app's calls
// send through 007's bound classes (see LibObjC). The beacon manager keeps its delegate and the filters
// added to it, tells its delegate of the Bluetooth state (on: the device's Bluetooth is on) and, while
// it scans, of each beacon the host has put in range (found when scanning starts or when it comes in
// range); a beacon answers what the app reads of it: its kind (an "S" beacon), identifier and battery.
using CoreBluetooth;
using Foundation;
using ObjCRuntime;

namespace Melvitix.Native
{
    public class BLUBeaconManager : NativeObject
    {
        private static readonly List<BLUSBeacon> Range = new();
        private static readonly List<BLUBeaconManager> Scanning = new();

        private readonly HashSet<IntPtr> _filters = new();
        private NativeHandle _delegate;

        /// <summary>Done by the host or a test: a beacon comes in range; the managers scanning now find it.</summary>
        public static void PutInRange(BLUSBeacon beacon)
        {
            List<BLUBeaconManager> scanning;
            lock (Range)
            {
                Range.Add(beacon);
                scanning = Scanning.ToList();
            }
            scanning.ForEach(m => m.Found(beacon));
        }

        /// <summary>Done by the host or a test: a beacon leaves range.</summary>
        public static void TakeOutOfRange(BLUSBeacon beacon)
        {
            lock (Range)
                Range.Remove(beacon);
        }

        /// <summary>Keeps the delegate, and tells it the Bluetooth state, as the manager's central reports it once made.</summary>
        [Export("initWithDelegate:")]
        public NativeHandle InitWithDelegate(NativeHandle @delegate)
        {
            _delegate = @delegate;
            Tell("beaconManager:centralManagerDidChangeState:", CBManagerState.PoweredOn);
            return Handle;
        }

        [Export("setDelegate:")]
        public void SetDelegate(NativeHandle @delegate) => _delegate = @delegate;

        [Export("addFilter:")]
        public void AddFilter(NativeHandle filter) => _filters.Add(filter);

        [Export("removeFilter:")]
        public void RemoveFilter(NativeHandle filter) => _filters.Remove(filter);

        [Export("startScanningForBeacons")]
        public void StartScanningForBeacons()
        {
            List<BLUSBeacon> inRange;
            lock (Range)
            {
                if (Scanning.Contains(this))
                    return;
                Scanning.Add(this);
                inRange = Range.ToList();
            }
            inRange.ForEach(Found);
        }

        [Export("stopScanning")]
        public void StopScanning()
        {
            lock (Range)
                Scanning.Remove(this);
        }

        private void Found(BLUSBeacon beacon) => Tell("beaconManager:didFindBeacon:", Runtime.GetNSObject(beacon.Handle));

        /// <summary>Sends the delegate, if it has one, a message about this manager.</summary>
        private void Tell(string selector, object argument) => Runtime.Send(Runtime.GetNSObject(_delegate), selector, Runtime.GetNSObject(Handle), argument);
    }

    /// <summary>A Melvitix "S" beacon: its numeric identifier and battery.</summary>
    public class BLUSBeacon : NativeObject
    {
        private readonly NSNumber _identifier;
        private readonly BLUBattery _battery;

        public BLUSBeacon(ulong identifier, BLUBattery battery)
        {
            _identifier = new NSNumber(identifier);
            _battery = battery;
        }

        [Export("identifier")]
        public NativeHandle Identifier() => _identifier.Handle;

        [Export("battery")]
        public NativeHandle Battery() => _battery.Handle;
    }

    public class BLUBattery : NativeObject
    {
        private readonly float _voltage;

        public BLUBattery(float voltage)
        {
            _voltage = voltage;
        }

        [Export("voltage")]
        public float Voltage() => _voltage;
    }
}
