/*
 * Formats a distance in miles as text for view binding.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace SytaRio.Core.Converters
{
    public class MilesToTextConverter : MvxValueConverter<double, string>
    {
        /// <summary>
        /// Uses the current thread culture rather than the culture parameter, so the decimal
        /// separator follows the device.
        /// </summary>
        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two decimals, e.g. 1.5 gives "1.50 mi".
            return string.Format("{0:0.00} mi", value);
        }
    }
}
