// Stand-in for the small Mono.Android namespaces the code calls: Android (framework resource
// ids), Android.OS (device facts; the device here is this machine), Android.Runtime (Java
// interop), Android.Graphics and Android.Util.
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
