/*
 * One-way binding that rebuilds a LinearLayout's children from a list of LegItemViewModel. Each
 * leg gets an inflated step view with an icon chosen by LegToIconConverter, its duration label,
 * and a separator that is hidden after the last leg. If the target is not a LinearLayout or the
 * value is not such a list, the existing children stay.
 */
using Android.Content;
using Android.Views;
using AndroidX.Core.Content;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;
using System.Collections.Generic;
using SytaRio.Core.ViewModels.Items;
using SytaRio.Droid.Converters;

namespace SytaRio.Droid
{
    public class TripStepsBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(IList<LegItemViewModel>);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public TripStepsBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (target is Android.Widget.LinearLayout targetLayout && value is IList<LegItemViewModel> legs)
            {
                // Old step views are removed first, so repeated updates do not stack; an empty
                // list leaves the layout empty.
                targetLayout.RemoveAllViews();
                LayoutInflater inflater = LayoutInflater.From(Android.App.Application.Context);
                foreach (LegItemViewModel leg in legs)
                {
                    // Inflates without attaching, so the parent's layout params apply; AddView
                    // attaches the view below.
                    var legView = inflater.Inflate(Resource.Layout.trip_detail__step, targetLayout, false);
                    Android.Widget.ImageView tracImageView = legView.FindViewById<Android.Widget.ImageView>(Resource.Id.tracImageView);
                    var iconDrawable = ContextCompat.GetDrawable(Android.App.Application.Context, LegToIconConverter.LegItemViewModelToIcon(leg));
                    tracImageView.SetImageDrawable(iconDrawable);
                    legView.FindViewById<Android.Widget.TextView>(Resource.Id.tripTimeTextView).Text = leg.DurationLabel;
                    legView.FindViewById<Android.Widget.ImageView>(Resource.Id.separatorImageView).Visibility = leg.IsLast ? ViewStates.Gone : ViewStates.Visible;
                    targetLayout.AddView(legView);
                }
            }
        }
    }
}
