using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace SytaRio.Core.Tests;

/// <summary>
/// The device's part of Microsoft.Maui.Essentials: its net10.0 build has no implementation for
/// this platform, so the device's answers are handed to it here, as a host would.
/// </summary>
public class TestDevice : IAppInfo, IDeviceInfo, ISecureStorage, IConnectivity
{
    private readonly Dictionary<string, string> _secure = new();

    public string AppVersion { get; set; } = "2.1.0";

    public static TestDevice Install()
    {
        var device = new TestDevice();
        Hand(typeof(AppInfo), "SetCurrent", device);
        Hand(typeof(DeviceInfo), "SetCurrent", device);
        Hand(typeof(SecureStorage), "SetDefault", device);
        Hand(typeof(Connectivity), "SetCurrent", device);
        return device;
    }

    private static void Hand(Type type, string method, object implementation)
        => type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, new[] { implementation });

    string IAppInfo.PackageName => "com.solderio.dallefen";
    string IAppInfo.Name => "SytaRio";
    string IAppInfo.VersionString => AppVersion;
    Version IAppInfo.Version => Version.Parse(AppVersion);
    string IAppInfo.BuildString => "1";
    AppTheme IAppInfo.RequestedTheme => AppTheme.Light;
    AppPackagingModel IAppInfo.PackagingModel => AppPackagingModel.Packaged;
    LayoutDirection IAppInfo.RequestedLayoutDirection => LayoutDirection.LeftToRight;
    void IAppInfo.ShowSettingsUI() { }

    string IDeviceInfo.Model => "Test";
    string IDeviceInfo.Manufacturer => "Test";
    string IDeviceInfo.Name => "Test";
    string IDeviceInfo.VersionString => "14";
    Version IDeviceInfo.Version => new(14, 0);
    DevicePlatform IDeviceInfo.Platform => DevicePlatform.Android;
    DeviceIdiom IDeviceInfo.Idiom => DeviceIdiom.Phone;
    DeviceType IDeviceInfo.DeviceType => DeviceType.Virtual;

    NetworkAccess IConnectivity.NetworkAccess => NetworkAccess.Internet;
    IEnumerable<ConnectionProfile> IConnectivity.ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    event EventHandler<ConnectivityChangedEventArgs> IConnectivity.ConnectivityChanged { add { } remove { } }

    public Task<string> GetAsync(string key) => Task.FromResult(_secure.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        _secure[key] = value;
        return Task.CompletedTask;
    }

    public bool Remove(string key) => _secure.Remove(key);

    public void RemoveAll() => _secure.Clear();
}
