using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    /// <summary>
    /// Returns the selected background color for true and the non-selected one for false, read from
    /// the app's color resources.
    /// </summary>
    public class SelectionToColorConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Context.Resources.GetColor(value ? Resource.Color.bg_selected : Resource.Color.bg_non_selected);
        }
    }
}
