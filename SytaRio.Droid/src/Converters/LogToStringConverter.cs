/*
 * Renders a list of log records as one block of HTML-styled text. Each record becomes a timestamp,
 * its primary info in bold and its secondary info in gray, ending with a line break.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Android.Text;
using MvvmCross.Converters;

using SytaRio.Core.Common;

namespace SytaRio.Droid.Converters
{
    public class LogToStringConverter : MvxValueConverter<List<LocalLog>, ISpanned>
    {
        protected override ISpanned Convert(List<LocalLog> value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null list gives null, while an empty list gives the result of parsing an empty
            // string.
            if (value == null)
                return null;

            var sb = new StringBuilder();
            foreach (var record in value)
            {
                sb.Append($"{record.TimestampString} <strong>{record.PrimaryInfo}</strong> <span style='color: #8a8a8a'>{record.SecondaryInfo}</span><br />");
            }

            // ModeCompact separates block-level elements with a single newline instead of a blank
            // line.
            return Html.FromHtml(sb.ToString(), FromHtmlOptions.ModeCompact);
        }
    }
}
