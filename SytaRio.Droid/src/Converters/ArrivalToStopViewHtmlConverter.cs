/*
 * Renders an arrival's stop-view time as spanned HTML, with the binding parameter choosing the
 * number, the unit, or both. The number and unit come from
 * ArrivalToStopViewTimeConverter.FormatArrivalTime.
 */
using System;
using System.Globalization;
using Android.Text;
using MvvmCross.Converters;
using SytaRio.Core.Converters;
using SytaRio.Core.Entities;

namespace SytaRio.Droid.Converters;

public class ArrivalToStopViewHtmlConverter : MvxValueConverter<Arrival, ISpanned>
{
    protected override ISpanned Convert(Arrival value, Type targetType, object parameter, CultureInfo culture)
    {
        var arrivalTime = ArrivalToStopViewTimeConverter.FormatArrivalTime(value);
        
        string formattedText;

        // A null parameter, or any text other than "number" or "unit", takes the default. For
        // example, number "5" with unit "min" gives 5<small>min</small>, and an empty unit gives
        // just 5.
        switch (parameter?.ToString())
        {
            case "number":
                formattedText = arrivalTime.Number;
                break;
            case "unit":
                formattedText = arrivalTime.Unit ?? "";
                break;
            default:
                formattedText = arrivalTime.Number + (string.IsNullOrEmpty(arrivalTime.Unit) ? "" : "<small>" + arrivalTime.Unit + "</small>");
                break;
        }

        // The strike-through wraps whichever part was chosen, so a canceled arrival is struck in
        // every mode.
        if (arrivalTime.IsCanceled)
        {
            formattedText = "<s>" + formattedText + "</s>";
        }

        return Html.FromHtml(formattedText, FromHtmlOptions.ModeCompact);
    }
}
