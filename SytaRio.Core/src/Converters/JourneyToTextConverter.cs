/*
 * Formats a journey item as one line for view binding: departure and arrival times as h:mm AM/PM
 * in the fixed en-US culture, followed by the trip duration.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Common;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core.Converters
{
    public class JourneyToTextConverter : MvxValueConverter<JourneyItemViewModel, string>
    {
        /// <summary>
        /// A null item yields null, and the hours part appears only when Duration.Hours is above
        /// zero.
        /// </summary>
        protected override string Convert(JourneyItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: 8:05 to 9:20 gives "8:05 AM - 9:20 AM (1 hours 15 min)". Whole days are
            // dropped from the duration text.
            return value == null
                ? null
                : string.Format(Constants.DefaultCulture,
                    "{0:h:mm tt} - {1:h:mm tt} " + (value.Duration.Hours > 0 ? "({2:%h} hours {2:%m} min)" : "({2:%m} min)"), value.DepartureTime, value.ArrivalTime, value.Duration);
		}
    }
}
