/*
 * Returns the stop marker as a background for a true value and 0, meaning no resource, for false.
 */
using System;
using System.Globalization;

using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    public class ScheduleMinuteBackgroundConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.marker_stop : 0;
        }
    }
}
