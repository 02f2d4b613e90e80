namespace SytaRio.Core;

/// <summary>
/// Reports connectivity.
/// </summary>
public interface IConnectivityService
{
    /// <summary>
    /// Gets a value indicating whether the device is connected to the internet.
    /// </summary>
    bool IsOnline { get; }

    /// <summary>
    /// Returns a key/value snapshot of the connection state, typed as object so it can be attached
    /// to diagnostics.
    /// </summary>
    Dictionary<string, object> GetConnectivityInfo();
}
