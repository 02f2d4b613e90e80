using System.Collections.Generic;
using Newtonsoft.Json;

namespace SytaRio.Core.Entities;

/// <summary>
/// A direction with its live variants.
/// </summary>
public class Direction : DirectionBase
{
    public List<DirectionVariant> DirectionVariants { get; set; }

    /// <summary>
    /// The next arrivals at the stop asked about, where the direction comes with a stop's arrivals.
    /// </summary>
    public List<Arrival> Arrivals { get; set; }
}

/// <summary>
/// A direction with its scheduled variants.
/// </summary>
public class ScheduleDirection : DirectionBase
{
    public List<ScheduleDirectionVariant> DirectionVariants { get; set; }
}

public class DirectionBase
{
    public string DirectionId { get; set; }
}
