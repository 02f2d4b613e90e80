/*
 * Maps a direction string to a diagonal arrow drawable id for MvvmCross bindings. ToUpper makes
 * the match case-insensitive, so "south-east" gives NavigSouthEast; null, the plain compass
 * directions and any other text return resource id 0.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace SytaRio.Droid
{
    public class DroidDirectionToImageConverter : MvxValueConverter<string, int>
    {
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return 0;
            }
            switch (value.ToUpper())
            {
                case "SOUTH-EAST":
                    return Resource.Drawable.NavigSouthEast;
                case "SOUTH-WEST":
                    return Resource.Drawable.NavigSouthWest;
                case "NORTH-EAST":
                    return Resource.Drawable.NavigNorthEast;
                case "NORTH-WEST":
                    return Resource.Drawable.NavigNorthWest;
                default:
                    return 0;
            }
        }
    }
}
