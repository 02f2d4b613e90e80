using System;

namespace SytaRio.Core.Entities;

/// <summary>
/// A trip running on a route.
/// </summary>
public class Trip
{
    public double Angle { get; set; }
    public string CardinalDirection { get; set; }
    /// <summary>
    /// Delay from schedule in seconds, unlike Offset.
    /// </summary>
    public int DelaySeconds { get; set; }
    public string DirectionId { get; set; }
    public string DirectionVariantId { get; set; }
    public string Headsign { get; set; }
    public bool IsRealTime { get; set; }

    /// <summary>
    /// Previous meaning this trip was the last journey today
    /// </summary>
    public bool IsPreviousTrip { get; set; }

    public string LastStopName { get; set; }

    /// <summary>
    /// Offset is different than DelaySeconds, it is a realtime difference between current trip and it's preceding journey.
    /// </summary>
    public int Offset { get; set; }

    public string OrgId { get; set; }

    public string RouteId { get; set; }
    public string RouteName { get; set; }
    public string RouteType { get; set; }

    public string ServiceId { get; set; }

    public string ShapeId { get; set; }
    public object SubAgencyAbbr { get; set; }
    public string SubAgencyId { get; set; }
    /// <summary>
    /// Start and end times are in UTC.
    /// </summary>
    public DateTime TripEndTimeUtc { get; set; }
    public string TripId { get; set; }
    public DateTime TripStartTimeUtc { get; set; }
}
