/*
 * Picks the icon for a search result by its type. Routes and groups get their own drawables, and
 * places, unknown types and a null item all get the history marker.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Converters
{
    public class SearchResultsToIconConverter : MvxValueConverter<SearchResultItemViewModel, int>
    {
        protected override int Convert(SearchResultItemViewModel value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value == null)
                return Resource.Drawable.location_marker_history;

            switch (value.Type)
            {
                case SearchResultItemType.Route:
                    return Resource.Drawable.__bus_direction_forward_white;
                case SearchResultItemType.Group:
                    return Resource.Drawable.marker_text;
                case SearchResultItemType.Place:
                default:
                    return Resource.Drawable.location_marker_history;
            }
        }
    }
}
