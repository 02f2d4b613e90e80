/*
 * Wraps the different kinds of search hits (places, stops, routes and addresses) in one item type
 * with a title and coordinates for the result list and the map. Each subclass constructor copies
 * what it needs from its entity and sets Type. AccessibleTitle is null unless a subclass overrides
 * it, and the place result does not override it.
 */
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core.ViewModels
{
    public class SearchResultItemViewModel : BaseItemViewModel
    {
        public SearchResultItemViewModel()
        {
        }

        public SearchResultItemType Type { get; set; }

        public string Title { get; set; }

        public double Lon { get; set; }

        public double Lat { get; set; }

        public Coordinates Coordinates { get; set; }

        public virtual string AccessibleTitle { get; }
    }

    public class PlaceResultItemViewModel : SearchResultItemViewModel
    {
        public PlaceResultItemViewModel(Place place)
        {
            Type = SearchResultItemType.Place;
            Item = place;
            // Title joins the name and the address with a spaced dash.
            Title = $"{Item.Name} - {Item.Address}";
            Coordinates = new Coordinates { Latitude = place.Lat, Longitude = place.Lon };
        }

        public Place Item { get; set; }
    }

    public class StopResultItemViewModel : SearchResultItemViewModel
    {
        public StopResultItemViewModel(Stop stop)
        {
            Item = stop;
            Type = SearchResultItemType.Stop;
            // Title uses the stop's display name with its stop code, while the spoken title spells
            // out the name and the id.
            Title = stop.DisplayNameWithStopCode;
            Coordinates = new Coordinates {Latitude = stop.Lat, Longitude = stop.Lon};
        }

        public Stop Item { get; set; }

        public override string AccessibleTitle
            => $"Stop result. {Item.StopName}, ID {Item.StopId}";
    }

    public class RouteResultItemViewModel : SearchResultItemViewModel
    {
        public RouteResultItemViewModel(Route route)
        {
            Item = route;
            Type = SearchResultItemType.Route;
            Title = $"{Item.RouteName} ({Item.OrgAbbr})";
            // A route has no single point, so the position of its middle stop stands for it.
            Coordinates = new Coordinates { Latitude = route.MiddleStopLat, Longitude = route.MiddleStopLon };
        }

        public Route Item { get; set; }

        public override string AccessibleTitle
            => $"Route result. Name: {Item.RouteName}. Agency: {Item.OrgAbbr}";
    }

    public class AddressResultItemViewModel : SearchResultItemViewModel
    {
        public AddressResultItemViewModel(AutocompleteAddress address)
        {
            // Addresses share the Place type with place results but keep no entity, only the full
            // address and its position.
            Type = SearchResultItemType.Place;
            Title = address.FullAddress;
            Coordinates = new Coordinates { Latitude = address.Lat, Longitude = address.Lon };
        }

        public override string AccessibleTitle => $"Place result. Address: {Title}";
    }
}
