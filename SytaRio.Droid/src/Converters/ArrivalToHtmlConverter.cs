/*
 * Turns an Arrival or ScheduleArrival into spanned HTML text showing its time, struck through when
 * the arrival is canceled.
 */
using System;
using System.Globalization;
using Android.Text;
using MvvmCross.Converters;
using SytaRio.Core;
using SytaRio.Core.Entities;

namespace SytaRio.Droid.Converters;

public class ArrivalToHtmlConverter : MvxValueConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var isCanceled = false;
        var description = string.Empty;

        if (value is Arrival arrival)
        {
            isCanceled = arrival.OnStop?.IsCanceled ?? false;
            description = arrival.TimeDescription;
        }
        else if (value is ScheduleArrival scheduleArrival)
        {
            isCanceled = scheduleArrival.Canceled;
            // Schedule times are formatted by the core converter, with the binding parameter
            // passed as the format, then lowercased.
            description = SytaRio.Core.Converters.DateTimeFormatConverter.ToDateTimeString(scheduleArrival.Time, parameter).ToLower();
        }
        
        // Any other value type, including null, renders as empty text with no strike-through.
        return Html.FromHtml((isCanceled ? "<s>" + description + "</s>" : description), FromHtmlOptions.ModeCompact);
    }
}
