/*
 * Gives the core fixed answers for app info, device info, display, secure storage and
 * connectivity, all from one object. Install makes that one instance the current provider for each
 * of those five Essentials facades, and Permit then sets the permission statuses on top of it.
 * Secret values live only in this instance's dictionary.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace SytaRio.Core.Tests;

/// <summary>
/// The device's answers that the core asks Microsoft.Maui.Essentials for, handed to its stand-in
/// as a host would.
/// </summary>
public class TestDevice : IAppInfo, IDeviceInfo, IDeviceDisplay, ISecureStorage, IConnectivity
{
    /// <summary>
    /// Secure storage held in memory, so every Install starts with nothing stored.
    /// </summary>
    private readonly Dictionary<string, string> _secure = new();

    /// <summary>
    /// Settable so a test can report an older version, as the update gate test does before checking
    /// for an update.
    /// </summary>
    public string AppVersion { get; set; } = "2.1.0";

    public DevicePlatform Platform { get; set; } = DevicePlatform.Android;

    /// <summary>
    /// One instance behind every facade, so changing AppVersion or Platform here changes what the
    /// core reads everywhere.
    /// </summary>
    public static TestDevice Install()
    {
        var device = new TestDevice();
        AppInfo.SetCurrent(device);
        DeviceInfo.SetCurrent(device);
        DeviceDisplay.SetCurrent(device);
        SecureStorage.SetDefault(device);
        Connectivity.SetCurrent(device);
        return device;
    }

    /// <summary>
    /// The app's permissions: the location one as given (undetermined: never asked, and allowed
    /// when asked); notifications and Bluetooth allowed.
    /// </summary>
    public TestDevice Permit(string locationPermission)
    {
        Permissions.SetStatus<Permissions.PostNotifications>(PermissionStatus.Granted);
        Permissions.SetStatus<Permissions.Bluetooth>(PermissionStatus.Granted);
        // Any other text, such as "undetermined", maps to Unknown.
        Permissions.SetStatus<Permissions.LocationWhenInUse>(locationPermission switch
        {
            "granted" => PermissionStatus.Granted,
            "denied" => PermissionStatus.Denied,
            _ => PermissionStatus.Unknown,
        });
        Permissions.SetAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Granted);
        // Returns the same device so the call chains after Install, as TestPlatform.Start does.
        return this;
    }

    string IAppInfo.VersionString => AppVersion;

    string IDeviceInfo.Model => "Test";
    string IDeviceInfo.Manufacturer => "Test";
    string IDeviceInfo.VersionString => "14";
    DevicePlatform IDeviceInfo.Platform => Platform;

    /// <summary>
    /// Width 1080 and height 2340; the feedback mail in MenuTests reports this as 2340x1080.
    /// </summary>
    DisplayInfo IDeviceDisplay.MainDisplayInfo => new(1080, 2340);

    NetworkAccess IConnectivity.NetworkAccess => NetworkAccess.Internet;
    IEnumerable<ConnectionProfile> IConnectivity.ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    /// <summary>
    /// Handlers are accepted and dropped, since the answers above never change.
    /// </summary>
    event EventHandler<ConnectivityChangedEventArgs> IConnectivity.ConnectivityChanged { add { } remove { } }

    /// <summary>
    /// A missing key gives null rather than an exception.
    /// </summary>
    public Task<string> GetAsync(string key) => Task.FromResult(_secure.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        _secure[key] = value;
        return Task.CompletedTask;
    }

    /// <summary>
    /// False when the key was never stored.
    /// </summary>
    public bool Remove(string key) => _secure.Remove(key);
}
