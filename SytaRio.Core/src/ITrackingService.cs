namespace SytaRio.Core;

using SytaRio.Core.Entities;

/// <summary>
/// Contains set of tracking methods.
/// </summary>
public interface ITrackingService
{
    /// <summary>
    /// Gets or sets a value indicating whether the app is being used.
    /// </summary>
    bool IsAppActive { get; }

    /// <summary>
    /// A value indicating whether any tracking mode can be started at all.
    /// </summary>
    bool IsTrackingModeAvailable { get; }

    /// <summary>
    /// Gets or sets the action which is called when tracking (app is active) has been changed.
    /// </summary>
    Action OnTrackingChanged { get; set; }

    #region Itinerary tracking

    /// <summary>
    /// Gets the current itinerary settings.
    /// </summary>
    ItinerarySettings Itinerary { get; }

    /// <summary>
    /// Starts the itinerary tracking process, setting up stops and tracking mode.
    /// </summary>
    void StartItineraryTracking(string details, List<ItineraryStop> stops);

    /// <summary>
    /// Validates the itinerary by matching a beacon ID.
    /// </summary>
    void ValidateItineraryByBeacon(string sBeaconId);

    /// <summary>
    /// Validates the itinerary by location coordinates.
    /// </summary>
    void ValidateItineraryByLocation(Coordinates location);

    /// <summary>
    /// Cancels the itinerary tracking.
    /// </summary>
    void CancelItineraryTracking();
    #endregion

    #region Bus Stop tracking

    /// <summary>
    /// Gets or sets the bus stop settings.
    /// </summary>
    BusStopSettings BusStop { get; }

    /// <summary>
    /// Starts bus stop tracking for a given stop.
    /// </summary>
    void StartBusStopTracking(BusStop busStop);

    /// <summary>
    /// Validates the bus stop by matching a beacon ID.
    /// </summary>
    void ValidateBusStopByBeacon(string sBeaconId);

    /// <summary>
    /// Validates the bus stop by location coordinates.
    /// </summary>
    void ValidateBusStopByLocation(Coordinates location);

    /// <summary>
    /// Cancels the bus stop tracking.
    /// </summary>
    void CancelBusStopTracking();
    #endregion

    #region Settings

    /// <summary>
    /// Gets or sets the beacon settings.
    /// </summary>
    BeaconsSettings BeaconsSettings { get; }
    #endregion

    /// <summary>
    /// Initializes the service by setting up beacons.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Sets the app as active or inactive.
    /// </summary>
    void SetAppActive(bool isActive);

    /// <summary>
    /// Sets up notification (alarm) settings based on max distances.
    /// </summary>
    void SetupNotificationSettings();

    #region Beacon health

    /// <summary>
    /// Gets a value indicating whether beacons may be scanned for their battery health.
    /// </summary>
    bool IsBeaconHealthScanAllowed { get; }

    /// <summary>
    /// Keeps the battery reading of a beacon until it is submitted.
    /// </summary>
    void StoreBeaconHealth(string sBeaconId, float battery);

    /// <summary>
    /// Submits the readings kept; they are cleared once the server takes them.
    /// </summary>
    void SubmitBeaconHealth();
    #endregion

    /// <summary>
    /// Reviews arrivals when jumped directly from system notification
    /// </summary>
    void ReviewArrivalsFromSystemNotification(string stopId, string routeId, string cardinal, bool isAppLaunching);

    /// <summary>
    /// Validates vibration intensity pulses.
    /// </summary>
    void ValidatePulseVibration(bool isItineraryMode, PulseVibrationMeta pulseVibrationMeta);
    #region Recent stops

    /// <summary>
    /// Gets or sets the recent stops settings.
    /// </summary>
    RecentStopsSettings RecentStops { get; }

    /// <summary>
    /// Gets a value indicating whether the current platform for recent stop tracking is supported.
    /// </summary>
    bool IsPlatformForRecentStopTrackingSupported { get; }

    /// <summary>
    /// Gets a value indicating whether recent stops monitoring is available based on allow background location access and setting parameters.
    /// </summary>
    bool IsRecentStopsMonitoringAvailable { get; }

    /// <summary>
    /// Gets a value indicating whether background location tracking is currently granted.
    /// </summary>
    bool IsBackgroundLocationGranted { get; }

    /// <summary>
    /// Restarts the recent stops service.
    /// </summary>
    void RestartRecentStopsService();

    /// <summary>
    /// Updates the recent stops based on current setting values.
    /// </summary>
    void UpdateRecentStopsTracking();

    /// <summary>
    /// Shows a notification about the nearest recent bus stop.
    /// </summary>
    Task ShowRecentBusStopNotification(string sBeaconId);

    #endregion
}
