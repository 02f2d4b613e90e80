/*
 * Binds a FlexboxLayout one way to a list of trip legs. Each new value clears the layout and adds
 * one ImageView per leg, in list order. Each drawable comes from
 * LegToIconConverter.LegItemViewModelToIcon with the gray scheme.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using AndroidX.Core.Content;
using Google.Android.Flexbox;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using SytaRio.Core.ViewModels.Items;
using SytaRio.Droid.Converters;
using SytaRio.Droid.Helpers;

namespace SytaRio.Droid.Binding
{
    /// <summary>
    /// Shows a trip's legs as a row of their gray icons, wrapping as the flexbox lays them out.
    /// </summary>
    public class FlexboxTripLegsBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(IList<LegItemViewModel>);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public FlexboxTripLegsBinding(FlexboxLayout view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var flexbox = (FlexboxLayout)target;
            // Views are removed first, so a null or non-list value leaves the layout empty instead
            // of showing the previous trip's legs.
            flexbox.RemoveAllViews();
            if (value is not IList<LegItemViewModel> legs)
                return;

            // An empty list leaves the layout empty; otherwise there is exactly one icon per leg,
            // in the list's order.
            foreach (var leg in legs)
            {
                var icon = new ImageView(flexbox.Context);
                // Passing the gray scheme is what makes the converter return gray drawables; the
                // leg type alone picks which icon.
                icon.SetImageDrawable(ContextCompat.GetDrawable(flexbox.Context, LegToIconConverter.LegItemViewModelToIcon(leg, ImageHelper.GrayColorScheme)));
                flexbox.AddView(icon);
            }
        }
    }
}
