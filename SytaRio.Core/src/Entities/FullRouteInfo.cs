/*
 * Models route details in two forms that share the route's identity, names, color, type and
 * service date: one whose directions carry variants and arrivals, and one whose directions carry
 * schedule variants.
 */
using System.Collections.Generic;

namespace SytaRio.Core.Entities;

public class FullRouteInfo : RouteInfoBase
{
    public List<Direction> Directions { get; set; }
}

public class ScheduleRouteInfo : RouteInfoBase
{
    public List<ScheduleDirection> Directions { get; set; }
}

public class RouteInfoBase
{
    public string OrgId { get; set; }

    public string RouteId { get; set; }
    public string RouteColor { get; set; }
    public string RouteName { get; set; }
    public string RouteNameLong { get; set; }
    public System.DateTime ServiceDate { get; set; }
    public object SubAgencyId { get; set; }
    public string Type { get; set; }
}
