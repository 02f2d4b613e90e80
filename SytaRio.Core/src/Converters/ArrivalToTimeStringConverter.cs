/*
 * Turns an arrival's real-time stop time into a short relative label for bindings. Convert just
 * calls the public static ArrivalTimeDescription, so code outside bindings can produce the same
 * text.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Entities;

namespace SytaRio.Core.Converters
{
    public class ArrivalToTimeStringConverter : MvxValueConverter<Arrival, string>
    {
        protected override string Convert(Arrival value, Type targetType, object parameter, CultureInfo culture)
        {
            return ArrivalTimeDescription(value);
		}

        public static string ArrivalTimeDescription(Arrival value)
        {
            var diff = value.OnStop.RealTimeUtc - DateTime.UtcNow;

            // Within 30 seconds either side of the current time, the label is "now".
            if (Math.Abs(diff.TotalSeconds) <= 30)
            {
                return "now";
            }

            // Under an hour of difference, total minutes are rounded: 7 min 40 s gives "8 min".
            // Otherwise the hour and minute parts are shown, so 1 h 25 min gives "1h 25 min". Past
            // times give negative numbers, such as "-2 min".
            return diff.Hours == 0 ? $"{(int)Math.Round(diff.TotalMinutes)} min" : $"{diff.Hours}h {diff.Minutes} min";
        }
    }
}
