/*
 * Models a direction variant in two forms that share common naming fields: one with its stops,
 * shape and distance, and one for schedules with its end stop names and the services that run it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SytaRio.Core.Entities;

public class DirectionVariant : DirectionVariantBase
{
    public double Distance { get; set; }
    public ShapeModel Shape { get; set; }
    public List<OnStop> Stops { get; set; }
}

public class ScheduleDirectionVariant : DirectionVariantBase
{
    public string FromStopName { get; set; }
    public string ToStopName { get; set; }
    public List<Service> Services { get; set; }
}

public class DirectionVariantBase
{
    public string CardinalDirection { get; set; }
    public string DestinationName { get; set; }
    public string DirectionVariantId { get; set; }

    public string DirectionVariantName { get; set; }

    public string RouteName { get; set; }
}
