/*
 * Settings models for stop tracking. A state object holds optional itinerary, bus stop and
 * recent-stops settings. All three share a generic base with the tracked stop, an on/off flag, a
 * creation time and a vibration mode. Every stop carries an id, details, a location and an
 * optional beacon, and itinerary stops add a type.
 */
using System;
using System.Collections.Generic;
using SytaRio.Core.Entities;

namespace SytaRio.Core
{
    public class NotificationsState
    {
        public ItinerarySettings? Itinerary { get; set; }
        public BusStopSettings? BusStop { get; set; }
        public RecentStopsSettings? RecentStops { get; set; }
    }
    public class ItinerarySettings : BaseTrackingSettings<ItineraryStop>
    {
        public string? ItineraryDetails { get; set; }
        public List<ItineraryStop>? Stops { get; set; }
    }
    public class BusStopSettings : BaseTrackingSettings<BusStop>
    {

    }
    /// <summary>
    /// The tracked stop is typed as the base stop, while the list holds BusStop items.
    /// </summary>
    public class RecentStopsSettings : BaseTrackingSettings<BaseTrackingStop>
    {
        public List<BusStop>? Stops { get; set; }
    }
    /// <summary>
    /// The constraint lets code read the same stop fields from any settings type.
    /// </summary>
    public class BaseTrackingSettings<T> where T : BaseTrackingStop
    {
        public T TrackingStop { get; set; }
        public bool IsTrackingOn { get; set; }
        public DateTime Created { get; set; }
        public VibrationType VibrationMode{ get; set; }
        
    }
    public class ItineraryStop : BaseTrackingStop
    {
        public ItineraryStopType Type { get; set; }
    }

    public class BusStop : BaseTrackingStop
    {
    }

    public class BaseTrackingStop
    {
        public string StopId { get; set; }
        public StopDetails StopDetails { get; set; }
        public Coordinates StopLocation { get; set; }
        public Beacon? Beacon { get; set; }
    }
}
