using System;
using System.Globalization;
using System.Linq;
using MvvmCross.Converters;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Converters;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.iOS
{
    /// <summary>
    /// The value put into the parameter's format, for example "Stop name is {0}".
    /// </summary>
    public class StringFormatConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => parameter is string format ? string.Format(culture, format, value) : value?.ToString();
    }

    /// <summary>
    /// The trip's time as the time button shows it: "Now" while none is picked.
    /// </summary>
    public class TimeToDepartureTextConverter : MvxValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
            => value?.ToString("h:mm tt", Constants.DefaultCulture) ?? AppStrings.Now;
    }

    /// <summary>
    /// A journey read out whole: its times and length, then each leg in short.
    /// </summary>
    public class JourneyToAccessibleOverviewConverter : MvxValueConverter<JourneyItemViewModel, string>
    {
        protected override string Convert(JourneyItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            var times = new JourneyToTextConverter().Convert(value, typeof(string), null, culture);
            return string.Join(". ", new[] { times }.Concat(value.Legs.Select(l => l.AccessibleShortText)).Where(t => !string.IsNullOrEmpty(t as string)));
        }
    }

    /// <summary>
    /// A recent stop's route and the direction it goes.
    /// </summary>
    public class StopDetailsToRouteNameConverter : MvxValueConverter<StopDetails, string>
    {
        protected override string Convert(StopDetails value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : $"{value.RouteName} {value.ShortRouteDirection}".Trim();
    }

    /// <summary>
    /// A direction with its route, as the direction picker lists it: "10 North".
    /// </summary>
    public class DirectionToTitleConverter : MvxValueConverter<DirectionInfoItemViewModel, string>
    {
        protected override string Convert(DirectionInfoItemViewModel value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : $"{value.RouteReference?.Name} {value.Title}".Trim();
    }
}
