// Stand-in for the small Mono.Android namespaces the code calls: Android (framework resource ids
// and permission names), Android.Runtime (Java interop), Android.Util (sizes, the log) and
// Android.Bluetooth (an adapter the host turns on or off, none at first; the beacons in range of the
// device, which whoever plays the device puts there and the beacon scanners read).
namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 0x0102002c;
            public const int Message = 0x0102000b;
            public const int Text1 = 0x01020014;
        }

        public static class Attribute
        {
            public const int TextColorPrimary = 0x01010036;
            public const int TextColorTertiary = 0x01010038;
            public const int SelectableItemBackground = 0x0101030e;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    /// <summary>A Java array: keeps its elements.</summary>
    public sealed class JavaArray<T> : Java.Lang.Object
    {
        public JavaArray(IList<T> items)
        {
            Items = items;
        }

        public IList<T> Items { get; }
    }

    public static class Extensions
    {
        /// <summary>Java objects are .NET objects here, so the cast is a plain cast.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return (TResult)instance;
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.Util
{
    /// <summary>The attributes a layout gives a view.</summary>
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    /// <summary>The screen's density and size; 1.0 (160 dpi) and 0x0 until the host sets them.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;

        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    /// <summary>A resolved attribute value: its resource id and data.</summary>
    public class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }

        public int Data { get; set; }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

    /// <summary>A named property of a class, read and written through reflection on the .NET type.</summary>
    public class Property : Java.Lang.Object
    {
        private Property(Type type, string name)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; }

        public string Name { get; }

        public static Property Of(Java.Lang.Class type, Java.Lang.Class valueType, string name) => new(type.Type, name);

        public object Get(object target) => Type.GetProperty(Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)?.GetValue(target);

        public void Set(object target, object value) => Type.GetProperty(Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)?.SetValue(target, value);
    }

    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
    }

    /// <summary>The system log (logcat): each line goes to the standard error of this process.</summary>
    public static class Log
    {
        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            var line = $"{priority.ToString()[0]}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}

namespace Android.Bluetooth
{
    public class BluetoothDevice : Java.Lang.Object
    {
    }

    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// A beacon near the device, as its advertisements tell it: its iBeacon frame (proximity UUID,
    /// major, minor), the Melvitix S-beacon frame where it sends one (its identifier and battery
    /// reading), and how far it is in meters. The beacons in range are one list on the device: a host
    /// or a test puts one in range and takes it out; the scanners are told as it changes.
    /// </summary>
    public sealed class BluetoothBeacon
    {
        private static readonly List<BluetoothBeacon> Range = new();

        public string ProximityUuid { get; init; }

        public int Major { get; init; }

        public int Minor { get; init; }

        public long? SBeaconId { get; init; }

        public double BatteryVoltage { get; init; }

        public double Distance { get; init; } = 1;

        /// <summary>Told of each beacon that comes into range (true) or goes out of it (false).</summary>
        public static event Action<BluetoothBeacon, bool> RangeChanged;

        public static List<BluetoothBeacon> InRange()
        {
            lock (Range)
                return Range.ToList();
        }

        public static void PutInRange(BluetoothBeacon beacon)
        {
            lock (Range)
                Range.Add(beacon);
            RangeChanged?.Invoke(beacon, true);
        }

        public static void TakeOutOfRange(BluetoothBeacon beacon)
        {
            lock (Range)
            {
                if (!Range.Remove(beacon))
                    return;
            }
            RangeChanged?.Invoke(beacon, false);
        }
    }

    /// <summary>The device's Bluetooth; null adapter means the device has none, as this host at first.</summary>
    public class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter { get; set; }
    }
}
