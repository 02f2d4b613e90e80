/*
 * Wraps a Route as a route-type search result, with its name as title, a subtitle built from the
 * route-info title and display abbreviation, and the route's middle stop as its position.
 */
using System;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels;

public class RouteWithDirectionsResultItemViewModel : SearchResultItemViewModel
{
    public RouteWithDirectionsResultItemViewModel(Route route)
    {
        Item = route;
        Type = SearchResultItemType.Route;
        // The "RideMetro" abbreviation is displayed as "METRO"; the accessible title still uses
        // the raw value.
        var orgAbbr = route.OrgAbbr == "RideMetro" ? "METRO" : route.OrgAbbr;
        Title = route.RouteName;
        // For example, an OrgAbbr of "RideMetro" gives the route-info title followed by "(METRO)".
        Subtitle = $"{AppStrings.RouteInfoViewTitle} ({orgAbbr})";
        Coordinates = new ()
        {
            Latitude = route.MiddleStopLat,
            Longitude = route.MiddleStopLon
        };
    }
    public Route Item { get; }
    public string Subtitle { get; }
    public override string AccessibleTitle => string.Format(AppStrings.SearchResultRouteAccessibilityFormat, Item.RouteName, Item.OrgAbbr);
}
