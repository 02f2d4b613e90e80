/*
 * Declares analytics calls for fare sign-in, menu clicks and beacons. The two LogEvent overloads
 * log an event with either one key and an optional value or an optional parameter map.
 */
namespace SytaRio.Core.Services.Contracts;

/// <summary>
/// Provides analytics event tracking.
/// </summary>
public interface IFirebaseService
{
    void TrackFareUserToken(bool isSuccess, string authMethod, string? error = null);

    void TrackMenuItemClick(string menuItemName, string menuItemValue);

    void TrackBeacon(string sBeaconId, string trackingMode);

    void LogEvent(string name, string key, string? value = null);

    void LogEvent(string name, Dictionary<string, string>? parameters = null);
}
