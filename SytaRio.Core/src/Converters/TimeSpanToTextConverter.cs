/*
 * Formats a duration by its largest non-zero unit, always in Constants.DefaultCulture: 1:05:00
 * gives "1h 5min", 0:12:30 gives "12min" and 0:00:42 gives "42sec".
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Common;

namespace SytaRio.Core.Converters
{
    public class TimeSpanToTextConverter : MvxValueConverter<TimeSpan, string>
    {
        protected override string Convert(TimeSpan value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = value.Hours > 0 ? "{0:%h}h {0:%m}min" : value.Minutes > 0 ? "{0:%m}min" : "{0:%s}sec";
            return string.Format(Constants.DefaultCulture, format, value);
        }
    }
}
