/*
 * Converts a bool to a separator colour for bindings: true gives the Separator colour and false
 * gives TransparentDirectionSeparator, both read through the application context's resources.
 */
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace SytaRio.Droid
{
    public class DroidDirectionsSeparatorBackgroundConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return Application.Context.Resources.GetColor(Resource.Color.Separator);
            }
            return Application.Context.Resources.GetColor(Resource.Color.TransparentDirectionSeparator);
        }
    }
}
