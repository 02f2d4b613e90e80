using System;
using System.Collections.Generic;

namespace SytaRio.Core.Entities;

/// <summary>
/// A planned trip from origin to destination made of ordered legs.
/// </summary>
public class JourneyModel
{
    /// <summary>
    /// Indicates whether a journey has any active alerts
    /// </summary>
    public bool HasAlerts { get; set; }

    /// <summary>
    /// Created date of itinerary
    /// </summary>
    public DateTime Created { get; set; }

    /// <summary>
    /// This is used for fetching alerts
    /// </summary>
    public object DataKey { get; set; }

    /// <summary>
    /// Journey end time is UTC time of arrival to the destination stop
    /// </summary>
    public DateTime EndTimeUTC { get; set; }

    /// <summary>
    /// A guid used to identify itinerary
    /// </summary>
    public string ItineraryId { get; set; }

    /// <summary>
    /// Indicates total fare of a journey
    /// </summary>
    public double? Fare { get; set; }

    /// <summary>
    /// All legs of a journey
    /// </summary>
    public List<JourneyLegModel> Legs { get; set; }

    /// <summary>
    /// It's time offset in minutes based on sum of TimeOffset property of all legs
    /// </summary>
    public int LocalTimeOffset { get; set; }

    /// <summary>
    /// Journey start time is UTC time of departure from the origin stop
    /// </summary>
    public DateTime StartTimeUTC { get; set; }
}

/// <summary>
/// One leg of a journey between an origin and end stop.
/// </summary>
public class JourneyLegModel
{
    public bool HasAlerts { get; set; }
    public string AgencyAbbr { get; set; }
    public string AgencyId { get; set; }
    public string AgencyName { get; set; }
    public DateTime Created { get; set; }
    /// <summary>
    /// Null when no delay is known.
    /// </summary>
    public int? DelayFromScheduleInSeconds { get; set; }
    public string DirectionId { get; set; }
    public string DirectionNum { get; set; }
    public string DirectionVariantId { get; set; }
    public double Duration { get; set; }
    public string EndLocalTimeFormatted { get; set; }
    public DateTime EndTimeUTC { get; set; }
    /// <summary>
    /// Service frequency range for the leg in minutes.
    /// </summary>
    public Frequency FrequencyMinutes { get; set; }
    public double Lat1 { get; set; }
    public double Lat2 { get; set; }

    /// <summary>
    /// Length of leg in miles
    /// </summary>
    public double Length { get; set; }

    public double Lon1 { get; set; }
    public double Lon2 { get; set; }
    /// <summary>
    /// Position of this leg within the journey.
    /// </summary>
    public int Ordinal { get; set; }

    public string RouteDestinationName { get; set; }
    public string RouteId { get; set; }
    public string RouteName { get; set; }

    /// <summary>
    /// Shape between origin and destination stop
    /// </summary>
    public List<ShapePointSimpleModel> Shape { get; set; }
    public string StartLocalTimeFormatted { get; set; }
    public DateTime StartTimeUTC { get; set; }
    /// <summary>
    /// A name for an origin stop entrance
    /// </summary>
    public string Stop1EntranceName { get; set; }
    /// <summary>
    /// An internal id of origin stop
    /// </summary>
    public string Stop1ID { get; set; }
    /// <summary>
    /// A name of an origin stop.
    /// </summary>
    public string Stop1Name { get; set; }
    /// <summary>
    /// Beacon at the origin stop, if any.
    /// </summary>
    public Beacon Beacon1 { get; set; }
    /// <summary>
    /// A name for an end stop entrance
    /// </summary>
    public string Stop2EntranceName { get; set; }
    /// <summary>
    /// An internal id of end stop
    /// </summary>
    public string Stop2ID { get; set; }
    /// <summary>
    /// A name of an end stop.
    /// </summary>
    public string Stop2Name { get; set; }
    /// <summary>
    /// Beacon at the end stop, if any.
    /// </summary>
    public Beacon Beacon2 { get; set; }
    public string TransportType { get; set; }
    public string TripHeadsign { get; set; }
    public string TripId { get; set; }
    public string TripCardinalDirection { get; set; }
}

/// <summary>
/// Minutes between vehicles; Max is null when only one value is given.
/// </summary>
public class Frequency
{
    public int Min { get; set; }
    public int? Max { get; set; }
}
