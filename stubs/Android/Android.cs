// Stand-in for the small Mono.Android namespaces the code calls: Android (framework resource
// ids), Android.OS (device facts; the device here is this machine), Android.Runtime (Java
// interop), Android.Graphics(.Drawables), Android.Util and Android.Bluetooth.
namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Message = 0x0102000b;
        }
    }
}

namespace Android.OS
{
    public static class Build
    {
        public static string Manufacturer { get; set; } = string.Empty;

        public static string Model { get; set; } = Environment.MachineName;

        public static class VERSION
        {
            public static string Release { get; set; } = Environment.OSVersion.Version.ToString();
        }
    }
}

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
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

    public static class Extensions
    {
        /// <summary>Java objects are .NET objects here, so the cast is a plain cast.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return (TResult)instance;
        }
    }
}

namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
    }

    public class Paint : Java.Lang.Object
    {
    }

    public class Rect : Java.Lang.Object
    {
    }

    public class Typeface : Java.Lang.Object
    {
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        /// <summary>How each pixel is stored.</summary>
        public sealed class Config : Java.Lang.Object
        {
            private Config(string name)
            {
                Name = name;
            }

            public static Config Argb8888 { get; } = new Config("ARGB_8888");

            public string Name { get; }

            public override string ToString() => Name;
        }
    }

    public class Point : Java.Lang.Object
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }
}

namespace Android.Bluetooth
{
    public class BluetoothDevice : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}
