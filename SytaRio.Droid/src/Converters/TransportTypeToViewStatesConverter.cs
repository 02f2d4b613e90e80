/*
 * Shows a view only when the converter parameter names the same TransportType as the bound value;
 * otherwise it returns Gone.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Views;
using MvvmCross.Converters;

using SytaRio.Core;

namespace SytaRio.Droid.Converters
{
    public class TransportTypeToViewStatesConverter : MvxValueConverter<TransportType, ViewStates>
    {
        protected override ViewStates Convert(TransportType value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return ViewStates.Gone;

            // Enum.TryParse is case-sensitive here and also accepts numeric strings. Text that
            // does not parse, or that parses to a different member, hides the view.
            if (!Enum.TryParse(parameter.ToString(), out TransportType transportType) || transportType != value)
                return ViewStates.Gone;

            return ViewStates.Visible;
        }
    }
}
