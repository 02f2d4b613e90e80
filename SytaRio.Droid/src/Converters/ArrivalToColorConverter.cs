/*
 * Picks a display color for an arrival row from its canceled and real-time flags, and resolves it
 * to a color value through the application context. The default and current colors come from the
 * constructor; the canceled color is fixed.
 */
using System;
using System.Globalization;
using Android.App;
using MvvmCross.Converters;
using SytaRio.Core;
using SytaRio.Core.Entities;

namespace SytaRio.Droid.Converters;

public class ArrivalToColorConverter : MvxValueConverter
{
    private readonly int _defaultColor;

    private readonly int _currentColor;

    private readonly int _canceledColor;

    public ArrivalToColorConverter(int defaultColorId, int currentColorId)
    {
        _defaultColor = defaultColorId;
        _currentColor = currentColorId;
        // The canceled color is always the SDK red resource, whatever ids the caller passes.
        _canceledColor = Resource.Color.sdk_red;
    }

    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var isCurrent = false;
        var isCanceled = false;
            
        if (value is Arrival arrival)
        {
            isCurrent = arrival.OnStop?.IsRealtime ?? false;
            isCanceled = arrival.OnStop?.IsCanceled ?? false;
        }
        else if (value is ScheduleArrival scheduleArrival)
        {
            isCurrent = scheduleArrival.Current;
            isCanceled = scheduleArrival.Canceled;
        }

        // Canceled wins over current, so a canceled real-time arrival still shows red. Any other
        // value type, including null, gets the default color.
        var color = isCanceled ? _canceledColor : isCurrent ? _currentColor : _defaultColor;

        return Application.Context.Resources.GetColor(color);
    }
}
