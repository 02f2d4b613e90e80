/*
 * Formats a DateTime for display, using the binding parameter as a .NET format string when it is a
 * string and the default ToString otherwise.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace SytaRio.Core.Converters
{
    public class DateTimeFormatConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
            => ToDateTimeString(value, parameter);

        public static string ToDateTimeString(DateTime value, object parameter)
        {
            // A non-string parameter is ignored, not rejected. Both branches use the current
            // thread culture, not the culture argument. "HH:mm" gives "14:05", and an invalid
            // format string makes ToString throw FormatException.
            if (parameter != null && parameter is string)
            {
                var format = (string)parameter;
                return value.ToString(format);
            }

            return value.ToString();
        }
    }
}
