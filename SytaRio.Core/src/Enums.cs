/*
 * Declares the enums the core shares. Many members carry StringValue attributes that supply their
 * display text, such as labels, statuses and tip texts. Members without one get no text here.
 */
namespace SytaRio.Core;

using SytaRio.Core.Entities;
using MvvmCross.Commands;

/// <summary>
/// SytaRio platform type.
/// </summary>
public enum VersionPlatform
{
    /// <summary>
    /// Explicit numbers keep each platform's stored value fixed if members are reordered.
    /// </summary>
    Ios = 0,
    Android = 1,
}

/// <summary>
/// SytaRio version status.
/// </summary>
public enum VersionStatus
{
    /// <summary>
    /// Current is the default value and has no display text of its own.
    /// </summary>
    Current,

    [StringValue("App Update Recommended")]
    UpdateRecommended,

    [StringValue("App Update Required")]
    UpdateRequired,

    [StringValue("App Discontinued")]
    AppDiscontinued,
}

/// <summary>
/// Bus/METRO Rail UI filter.
/// </summary>
public enum Filter
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 names no member.
    /// </summary>
    [StringValue("Service Type")]
    ServiceType = 1,
}

public enum TransportType
{
    /// <summary>
    /// None comes first, so a default TransportType means no transport.
    /// </summary>
    None,
    Walk,
    Metro,
    Bus,
    Bicycle,
    LightTrain,
    Car,
}

public enum TripMinimizeType
{
    Transfers,

    [StringValue("Travel Time")]
    TravelTime,

    Walking,
}

/// <summary>
/// Vibration units types.
/// </summary>
public enum VibrationType
{
    /// <summary>
    /// Zero is None, so an unset value means no vibration.
    /// </summary>
    None = 0,
    SlowPulse = 1,
    FasterPulse = 2,
    FinalPulse = 3,
}

public enum TripTimeType
{
    /// <summary>
    /// Explicit numbers keep stored values stable.
    /// </summary>
    [StringValue("Leave at")]
    LeaveAt = 0,

    [StringValue("Arrive at")]
    ArriveAt = 1,
}

public enum ItineraryStopType
{
    StartStop = 0,
    TransferStop = 1,
    FinalStop = 2,
}

public enum TipHandlerResult
{
    CannotShow,
    ReadyToShow,
    Shown,
}

public enum SessionExtensionStatus
{
    /// <summary>
    /// Results of a token refresh, as returned by the login service refresh methods.
    /// </summary>
    RefreshSucceeded,
    AccessTokenIsValid,
    RefreshTokenIsInvalid,
    RefreshFailedWithError,
    NewTokensAreInvalid,
}

public enum TipType
{
    // Home view tips //
    [StringValue("Use the map to find routes and stops near locations that you are interested in.")]
    HomeView,

    [StringValue("Search for a stop or route.")]
    HomeViewSearch,

    [StringValue("These routes service the area within the blue circle on the map. Click on one to view the routes’ upcoming stop times.")]
    HomeViewArrivals,

    [StringValue("Place the blue circle on the map around the area you are interested in to see the routes that service that area.")]
    HomeViewNearbyArea,

    [StringValue("Plan a trip.")]
    HomeViewPlanTrip,

    [StringValue("Check route arrivals in your Nearby Area to see when you can catch a ride.")]
    HomeViewNearbyArrivals,

    [StringValue("Create a virtual BraneTix Fare Card to pay your fare using this phone, or log into your account to manage your BraneTix Fare Card(s).")]
    HomeViewFares,

    /// <summary>
    /// The line breaks put each listed feature on its own line.
    /// </summary>
    [StringValue("Also available:\nRoute schedules\nService alerts\nLearn how to ride\nContact METRO Police\nContact customer service")]
    HomeViewMore,

    [StringValue("See if the route has any service alerts.")]
    HomeViewAlert,

    /// <summary>
    /// Same text as HomeViewAlert, but a distinct member, so each tip is tracked separately.
    /// </summary>
    [StringValue("See if the route has any service alerts.")]
    HomeViewTripAlert,

    // Recent stops view tips //
    [StringValue("Quickly access your recently visited stops and route schedules for faster trip planning.")]
    RecentStopsView,

    // Tickets view tips //
    [StringValue("Log in or create an account to manage your virtual fare cards, check balances, and access payment options.")]
    TicketView,

    // Search view tips and title //
    [StringValue("Search for routes, stops, or addresses to view them on the map, check schedules and arrivals, or set them as start or destination points.")]
    SearchView,

    // Stop view tips and title //
    [StringValue("View when the next bus or train will arrive.")]
    StopViewArrivals,

    // Trip Planning view tips //
    [StringValue("Enter your starting point and destination, then click on Plan My Trip.")]
    TripPlannerViewAddress,

    [StringValue("Select your preferred trip.")]
    TripPlannerViewTrips,

    // Trip Planning fragment tips //
    [StringValue("View your trip's details.")]
    TripViewDetails,

    [StringValue("Track your journey along the trip.")]
    TripViewTrackJourney,
}

/// <summary>
/// Metro Service Type.
/// </summary>
public enum ServiceType
{
    [StringValue("Local Bus")]
    LocalBus,

    [StringValue("Park & Ride Bus")]
    ParkAndRideBus,

    [StringValue("METRORail")]
    MetroRail,

    [StringValue("METRORapid")]
    MetroRapid,
}

public enum EmbeddedViewState
{
    Expanded,

    Half,

    Minimized,
}

public enum LocalLogType
{
    /// <summary>
    /// LocalLog.Setup parses the stored Type text against these member names, so renaming a member
    /// changes which stored values match.
    /// </summary>
    [StringValue("Undefined")]
    Undefined,

    [StringValue("Errors")]
    Error,

    [StringValue("Authentication")]
    Authentication,
}

public enum ActionType
{
    SeeArrivals,
    ShowOnMap,
    UseAsTo,
    UseAsFrom,
}

public enum RecentSearchItemKind
{
    /// <summary>
    /// Chooses which payload of RecentSearchItem is filled and which prefix its dedup key gets.
    /// </summary>
    Route,
    Stop,
    Place,
}
