using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using UIKit;

namespace SytaRio.iOS
{
    /// <summary>
    /// The bus icon of an agency: by its organisation id with the parameter "default_by_id", else by
    /// its abbreviation.
    /// </summary>
    public class BusToIconConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => IconsHelper.GetBusIconName(value, parameter as string == "default_by_id");
    }

    /// <summary>
    /// The icon of a trip leg, by its transport.
    /// </summary>
    public class LegToIconConverter : MvxValueConverter<LegItemViewModel, UIImage>
    {
        protected override UIImage Convert(LegItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            var agency = (value as BusLegItemViewModel)?.AgencyAbbreviation ?? (value as MetroLegItemViewModel)?.AgencyAbbreviation;
            return UIImage.FromBundle(IconsHelper.GetTransportIconName(value.Type.ToString(), agency, value.RouteName?.ToLower()));
        }
    }

    /// <summary>
    /// The icon of a nearby direction, by the route of its first arrival.
    /// </summary>
    public class DirectionToTransportIconConverter : MvxValueConverter<DirectionInfoItemViewModel, string>
    {
        protected override string Convert(DirectionInfoItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            var arrival = value?.FirstArrival;
            return arrival == null ? null : IconsHelper.GetTransportIconName(arrival.RouteType, arrival.OrgAbbr, arrival.RouteName?.ToLower());
        }
    }

    /// <summary>
    /// The icon of a search result: a route, a group heading, or a place.
    /// </summary>
    public class SearchResultsToIconConverter : MvxValueConverter<SearchResultItemViewModel, string>
    {
        protected override string Convert(SearchResultItemViewModel value, Type targetType, object parameter, CultureInfo culture) => value?.Type switch
        {
            SearchResultItemType.Route => "bus_direction_forward",
            SearchResultItemType.Group => "marker_text",
            _ => "location_marker_history",
        };
    }
}
