/*
 * Picks a route's foreground colour from a bool: true gives unselectedColor and false gives
 * grayApp, resolved through the application Context brought in by the static import of
 * Application.
 */
using System;

using MvvmCross.Converters;
using System.Globalization;
using Android.Graphics;
using static Android.App.Application;

namespace SytaRio.Droid
{
    public class RouteSelectedToForegroundColorConverter : MvxValueConverter<bool, Color>
 {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var colorResource = value ? Resource.Color.unselectedColor : Resource.Color.grayApp;
            return Context.Resources.GetColor(colorResource);
        }
    }
}
