// Stand-in for Microsoft.Maui.Devices (Microsoft.Maui.Essentials): the device's model, system
// version and platform, and its main display, as the device player hands them in.
namespace Microsoft.Maui.Devices
{
    /// <summary>
    /// An enum here; MAUI's DevicePlatform is a struct with static members such as Android and iOS.
    /// </summary>
    public enum DevicePlatform
    {
        Android,
        iOS
    }

    public interface IDeviceInfo
    {
        string Model { get; }
        string Manufacturer { get; }
        string VersionString { get; }
        DevicePlatform Platform { get; }
    }

    public static class DeviceInfo
    {
        public static IDeviceInfo Current { get; private set; }

        public static void SetCurrent(IDeviceInfo implementation) => Current = implementation;

        public static string Model => Current.Model;

        public static string Manufacturer => Current.Manufacturer;

        public static string VersionString => Current.VersionString;

        public static DevicePlatform Platform => Current.Platform;
    }

    /// <summary>
    /// MAUI's DisplayInfo also carries density, orientation, rotation and refresh rate.
    /// </summary>
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>In pixels.</summary>
        public double Width { get; }

        /// <summary>In pixels.</summary>
        public double Height { get; }
    }

    public interface IDeviceDisplay
    {
        DisplayInfo MainDisplayInfo { get; }
    }

    public static class DeviceDisplay
    {
        public static IDeviceDisplay Current { get; private set; }

        public static void SetCurrent(IDeviceDisplay implementation) => Current = implementation;
    }
}
