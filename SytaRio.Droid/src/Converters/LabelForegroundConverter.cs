/*
 * Turns a boolean into a text color taken from the current theme: the primary text color when true
 * and the tertiary one when false. If the theme attribute cannot be resolved, it returns black.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Util;

using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    public class LabelForegroundConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var attrId = value ? Android.Resource.Attribute.TextColorPrimary : Android.Resource.Attribute.TextColorTertiary;
            var typedValue = new TypedValue();
            // The final argument true makes the theme follow references, so typedValue ends up
            // with the resource the attribute points to.
            var applied = Application.Context.Theme.ResolveAttribute(attrId, typedValue, true);

            if (!applied)
                return Color.Black;

            return Application.Context.Resources.GetColor(typedValue.ResourceId);
        }
    }
}
