/*
 * Produces the drawable for a route line from a color string. A null or empty value gives a
 * repeating textured pattern, and any other value gives the line drawable filled with the parsed
 * color. ColorToDrawable is static so it can be used outside bindings too.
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
    public class RouteLineConverter : MvxValueConverter<string, Drawable>
    {
        protected override Drawable Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return ColorToDrawable(value);
        }

        public static Drawable ColorToDrawable(string value)
        {
            // A null or empty value means there is no route color, so the textured drawable is
            // used instead.
            if (string.IsNullOrEmpty(value))
            {
                var drawable = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.transfer_textured);

                // Repeat mode tiles the bitmap across the view instead of stretching it. A
                // non-bitmap drawable is returned without this setting.
                if (drawable is BitmapDrawable bitmapDrawable)
                    bitmapDrawable.SetTileModeXY(Shader.TileMode.Repeat, Shader.TileMode.Repeat);

                return drawable;
            }
            else
            {
                var drawable = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.transfer_line);

                // The color is only applied when the resource loads as a GradientDrawable;
                // otherwise the drawable is returned untouched.
                if (drawable is GradientDrawable gradientDrawable)
                {
                    value.SafeParseColor(out Color color);
                    // Casting Color to int gives the packed ARGB value that SetColor expects.
                    gradientDrawable.SetColor((int)color);
                }

                return drawable;
            }

        }
    }
}
