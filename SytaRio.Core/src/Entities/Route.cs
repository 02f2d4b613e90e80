/*
 * Describes a route with its agency, direction variants, color, schedule link and middle stop
 * coordinates. A second class holds a route's arrivals grouped by direction. Both classes derive
 * display values lazily from RouteName: Route trims leading zeros to get the number, and
 * RouteArrival takes its color from ApiHelpers. RouteArrival also exposes the first arrival of its
 * first direction.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SytaRio.Core.Helpers;

namespace SytaRio.Core.Entities;

public class Route
{
    public string _routeNumber;

    public List<DirectionVariantSimple> DirectionVariants { get; set; }
    public string LongName { get; set; }
    public string OrgAbbr { get; set; }
    public string OrgId { get; set; }
    public string OrgName { get; set; }

    public string RouteColor { get; set; }
    public string RouteId { get; set; }
    public string RouteName { get; set; }
    public string RouteType { get; set; }
    public object SubAgencyAbbr { get; set; }
    public string SubAgencyId { get; set; }
    public string PdfScheduleUrl { get; set; }
    public string ServiceType { get; set; }
    public double MiddleStopLat { get; set; }

    public double MiddleStopLon { get; set; }

    /// <summary>
    /// Leading zeros are trimmed once and the result cached: "007" gives "7", and "000" gives an
    /// empty string. A null RouteName stays null and is recomputed on each read.
    /// </summary>
    [JsonIgnore]
     public string RouteNumber => this._routeNumber ??= this.RouteName?.TrimStart('0');

}

public class RouteArrival
{
    public List<DirectionArrival> DirectionArrivals { get; set; }
    public bool HasAlerts { get; set; }
    public string OrgAbbr { get; set; }
    public string OrgId { get; set; }
    public string RouteId { get; set; }
    public string RouteName { get; set; }
    public string RouteNameLong { get; set; }

    public string _routeColor;
    /// <summary>
    /// Derived from RouteName on first read and cached while the result is non-null, so a later
    /// RouteName change is not reflected.
    /// </summary>
    public string RouteColor => this._routeColor ??= ApiHelpers.RouteNameToColor(this.RouteName);

    /// <summary>
    /// The next arrival of the first listed direction; null when there is none.
    /// </summary>
    [JsonIgnore]
    public Arrival Arrival => this.DirectionArrivals?.FirstOrDefault()?.Arrivals?.FirstOrDefault();
}
