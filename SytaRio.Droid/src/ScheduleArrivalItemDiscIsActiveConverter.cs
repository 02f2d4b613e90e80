/*
 * Returns the disc drawable id for a schedule arrival item: the blue disc when the bound bool is
 * true, the white disc when false.
 */
using System;

using MvvmCross.Converters;
using System.Globalization;

namespace SytaRio.Droid
{
    public class ScheduleArrivalItemDiscIsActiveConverter : MvxValueConverter<bool, int>
 {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return Resource.Drawable.ic_disc_blue;
            }
            else
            {
                return Resource.Drawable.ic_disc_white;
            }
        }
    }
}
