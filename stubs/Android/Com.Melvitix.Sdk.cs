// Stand-in for the Android Melvitix beacon SDK (Com.Melvitix.Sdk.*), whose binding is not in the
// repository: its scanner reports to its listener the S-beacons among the beacons in range of the
// device (Android.Bluetooth.BluetoothBeacon): found when scanning starts or when they come in range,
// lost when they leave, until scanning stops.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Com.Melvitix.Sdk.Constants;

namespace Com.Melvitix.Sdk.Beacons
{
    public class Beacon : Java.Lang.Object
    {
        public Beacon(string typeString)
        {
            TypeString = typeString;
        }

        public string TypeString { get; }
    }

    public class Battery : Java.Lang.Object
    {
        public Battery(double voltage)
        {
            Voltage = voltage;
        }

        public double Voltage { get; }
    }

    /// <summary>A Melvitix "S" beacon: its numeric identifier and battery reading.</summary>
    public class SBeacon : Beacon
    {
        public SBeacon(long identifier, Battery battery) : base("SBeacon")
        {
            Identifier = new Java.Lang.Long(identifier);
            Battery = battery;
        }

        public Java.Lang.Long Identifier { get; }

        public Battery Battery { get; }

        public override string ToString() => $"SBeacon[{Identifier}]";
    }

    public class BeaconManager : Java.Lang.Object
    {
        private readonly IBeaconListener _listener;
        private bool _scanning;

        public BeaconManager(Context context, IBeaconListener listener)
        {
            _listener = listener;
        }

        public interface IBeaconListener : IJavaObject
        {
            void OnFound(Beacon beacon);

            void OnChange(Beacon beacon, Distance distance);

            void OnLost(Beacon beacon);

            void OnScanningFail(int errorCode);
        }

        public void StartScanning()
        {
            if (_scanning)
                return;
            _scanning = true;
            Android.Bluetooth.BluetoothBeacon.RangeChanged += Report;
            Android.Bluetooth.BluetoothBeacon.InRange().ForEach(b => Report(b, true));
        }

        public void StopScanning()
        {
            _scanning = false;
            Android.Bluetooth.BluetoothBeacon.RangeChanged -= Report;
        }

        /// <summary>A beacon that sends the S-beacon frame is found as it comes in range, lost as it leaves.</summary>
        private void Report(Android.Bluetooth.BluetoothBeacon beacon, bool inRange)
        {
            if (beacon.SBeaconId is not { } id)
                return;
            var found = new SBeacon(id, new Battery(beacon.BatteryVoltage));
            if (inRange)
                _listener.OnFound(found);
            else
                _listener.OnLost(found);
        }
    }
}

namespace Com.Melvitix.Sdk.Constants
{
    public sealed class Distance : Java.Lang.Enum
    {
        private Distance(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            Name = name;
        }

        public static Distance Immediate { get; } = new("IMMEDIATE");

        public static Distance Near { get; } = new("NEAR");

        public static Distance Far { get; } = new("FAR");

        public string Name { get; }

        public override string ToString() => Name;
    }
}

namespace Com.Melvitix.Sdk.Utilities
{
    public static class PermissionUtils
    {
        /// <summary>The nearby-devices permissions from Android 12 on, fine location before it.</summary>
        public static string[] GetBluetoothPermissionsBasedOnDevice()
            => Build.VERSION.SdkInt >= BuildVersionCodes.S
                ? new[] { Android.Manifest.Permission.BluetoothScan, Android.Manifest.Permission.BluetoothConnect }
                : new[] { Android.Manifest.Permission.AccessFineLocation };

        public static bool HasBluetoothPermissions(Context context) => HasPermissions(context, GetBluetoothPermissionsBasedOnDevice());

        public static bool HasPermissions(Context context, string[] permissions) => permissions.All(p => context.PackageManager.CheckPermission(p) == Permission.Granted);
    }
}
