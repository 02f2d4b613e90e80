/*
 * Returns a background for a trip planner option: the primary colour when the bool is true,
 * otherwise the drawable that the current theme resolves for selectableItemBackground. The result
 * is a Color in one case and a Drawable in the other, so the converter's output type is object.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using MvvmCross.Converters;

namespace SytaRio.Droid
{
    public class TripPlannerOptionToBackgroundColorConverter : MvxValueConverter<bool, object>
    {
        protected override object Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value)
            {
                return Android.App.Application.Context.Resources.GetColor(Resource.Color.colorPrimary, null);
            }
            else
            {
                var outValue = new Android.Util.TypedValue();
                // Passing true resolves references, so ResourceId points at the final drawable
                // rather than at another attribute.
                Android.App.Application.Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);

                return Android.App.Application.Context.Resources.GetDrawable(outValue.ResourceId, Android.App.Application.Context.Theme);
            }
        }
    }
}
