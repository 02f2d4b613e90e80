/*
 * Lists a stop's position along a route with its scheduled arrivals, each a trip and an optional
 * arrival time span.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.Entities;

public class ScheduleStops
{
    public Stop Stop { get; set; }
    public int Ordinal { get; set; }
    public List<Schedule> Schedule { get; set; }
}

public class Schedule
{
    public string TripId { get; set; }
    public TimeSpan? Arrival { get; set; }
}
