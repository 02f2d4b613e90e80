/*
 * Maps a route type name to a marker icon: "Metro" and "LightTrain" get their own drawables, and
 * every other value, including null, gets the gray bus icon.
 */
using System;
using System.Globalization;

using MvvmCross.Converters;

using SytaRio.Core;

namespace SytaRio.Droid.Converters
{
    public class RouteTypeToIconConverter : MvxValueConverter<string, int>
    {
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                "Metro" => Resource.Drawable.location_transit_metro,
                "LightTrain" => Resource.Drawable.light_train_marker,
                _ => Resource.Drawable.bus_default_gray
            };
        }
    }
}
