/*
 * Builds a "Duration:" title from a TimeSpan: 1:20:00 gives "Duration: 1 h 20 m" and 0:45:00 gives
 * "Duration: 45 m". Seconds are dropped, so anything under a minute reads "Duration: 0 m".
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Common;

namespace SytaRio.Core.Converters
{
    public class TripExampleTitleConverter : MvxValueConverter<TimeSpan, string>
    {
        protected override string Convert(TimeSpan value, Type targetType, object parameter, CultureInfo culture)
        {
			string format = value.Hours > 0 ? @"Duration: {0:%h} h {0:%m} m" : @"Duration: {0:%m} m";
			return string.Format(Constants.DefaultCulture, format, value);
		}
    }
}
