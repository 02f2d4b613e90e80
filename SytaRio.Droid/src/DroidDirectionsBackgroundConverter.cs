/*
 * Turns a bound bool into a directions background color, indigo when true and teal when false,
 * read from the app's color resources.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace SytaRio.Droid
{
    public class DroidDirectionsBackgroundConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var colorId = value ? Resource.Color.indigo : Resource.Color.teal;
            return Android.App.Application.Context.Resources.GetColor(colorId);
        }
    }
}
