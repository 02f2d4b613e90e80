/*
 * Maps the length of a route name to a text size so that long names fit.
 */
using System;
using System.Globalization;

using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    /// <summary>
    /// Handling 5+ symbols route names
    /// </summary>
    public class LongTextSizeConverter : MvxValueConverter<string, double>
    {
        protected override double Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Examples: "ABCD" (4) gives 16, "ABCDE" (5) gives 9, and "ABCDEFGHI" (9) gives 7.
            return value.Length > 4 ? (value.Length > 8 ? 7 : 9) : 16;
        }
    }
}
