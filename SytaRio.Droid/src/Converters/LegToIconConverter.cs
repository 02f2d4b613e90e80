/*
 * Converts a leg item into a drawable resource id by passing it to LegItemViewModelToIcon,
 * together with the converter parameter as text.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

using Serilog;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Droid.Converters
{
    public partial class LegToIconConverter : MvxValueConverter<LegItemViewModel, int>
    {
        protected override int Convert(LegItemViewModel value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // A missing parameter is passed on as null, not as an empty string.
            return LegItemViewModelToIcon(value, parameter?.ToString());
        }
    }
}
