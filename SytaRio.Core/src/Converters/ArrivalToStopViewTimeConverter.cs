/*
 * Formats an arrival's real-time stop time as a countdown for a stop view: a number, a unit, and
 * realtime and canceled flags. The binding converter and callers of the static helper both go
 * through FormatArrivalTime.
 */
namespace SytaRio.Core.Converters;

using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;

public class StopViewArrivalTime
{
    public string? Number { get; set; }

    public string? Unit { get; set; }

    public bool IsRealtime { get; set; }

    public bool IsCanceled { get; set; }
}

public class ArrivalToStopViewTimeConverter : MvxValueConverter<Arrival, StopViewArrivalTime>
{
    protected override StopViewArrivalTime Convert(Arrival value, Type targetType, object parameter, CultureInfo culture) => FormatArrivalTime(value);

    public static StopViewArrivalTime FormatArrivalTime(Arrival? arrival)
    {
        if (arrival?.OnStop == null)
            return new StopViewArrivalTime { Number = "N/A", Unit = "" };

        var isRealtime = arrival.OnStop.IsRealtimeNotCanceled;
        var isCanceled = arrival.OnStop.IsCanceled;

        var timeDiff = arrival.OnStop.RealTimeUtc - DateTime.UtcNow;

        // Within 30 seconds either side of now, the arrival shows as now.
        if (Math.Abs(timeDiff.TotalSeconds) <= 30)
            return new StopViewArrivalTime { Number = AppStrings.Now.ToLower(), Unit = "", IsRealtime = isRealtime, IsCanceled = isCanceled };

        // When the hours component is zero, total minutes are rounded (4 min 40 s gives 5 min).
        // Otherwise hours and minutes are shown (1 h 5 min gives 1:05 h).
        return timeDiff.Hours == 0
            ? new StopViewArrivalTime { Number = $"{timeDiff.TotalMinutes:0}", Unit = "min", IsRealtime = isRealtime, IsCanceled = isCanceled }
            : new StopViewArrivalTime { Number = $"{timeDiff.Hours}:{timeDiff.Minutes:00}", Unit = "h", IsRealtime = isRealtime, IsCanceled = isCanceled };
    }
}
