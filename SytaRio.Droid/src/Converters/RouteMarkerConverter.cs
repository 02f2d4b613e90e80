/*
 * Produces a route marker drawable by loading mover_drawable and filling it with the color parsed
 * from the given string. Resource.Color.mover_default is passed as the argument to SafeParseColor.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    public class RouteMarkerConverter : MvxValueConverter<string, Drawable>
    {
        protected override Drawable Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return ColorToDrawable(value);
        }

        public static Drawable ColorToDrawable(string value)
        {
            var drawable = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.mover_drawable);

            // The fill is set only when the resource loads as a GradientDrawable.
            if (drawable is GradientDrawable gradientDrawable)
            {
                Color color = value.SafeParseColor(Resource.Color.mover_default);
                gradientDrawable.SetColor((int)color);
            }

            return drawable;
        }
    }
}
