/*
 * Maps a bound bool to a drawable resource id for a directions icon: the reverse icon when true,
 * the plain directions icon when false.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace SytaRio.Droid
{
    public class DroidDirectionsIconConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.ic_action_reverse : Resource.Drawable.ic_action_directions;
        }
    }
}
