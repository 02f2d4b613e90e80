/*
 * One point of a shape line, with its coordinates, whether it marks a stop, and a scheduled UTC
 * time.
 */
using System;

namespace SytaRio.Core.Entities;

public class Point
{
    public bool IsStopLocation { get; set; }

    /// <summary>
    /// Latitude
    /// </summary>
    public double Lat { get; set; }

    /// <summary>
    /// Longitude
    /// </summary>
    public double Lon { get; set; }

    public DateTime ScheduledTimeUtc { get; set; }
}
