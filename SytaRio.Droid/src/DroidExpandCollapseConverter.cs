/*
 * Picks the expand/collapse arrow for a bound bool: true returns the down-arrow drawable id and
 * false returns the up-arrow id.
 */
using System;

using MvvmCross.Converters;
using System.Globalization;

namespace SytaRio.Droid
{
    public class DroidExpandCollapseConverter : MvxValueConverter<bool, int>
 {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return Resource.Drawable.ic_arrow_down;
            }
            else
            {
                return Resource.Drawable.ic_arrow_up;
            }
        }
    }
}
