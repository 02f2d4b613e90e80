/*
 * One-way binding that sets a View's background from a drawable resource id, resolved with
 * ContextCompat against the view's own context. An id of 0 or below clears the background instead.
 * The value is unboxed as an int.
 */
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxViewBackgroundDrawableIdBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxViewBackgroundDrawableIdBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var targetView = (View)target;
            int resId = (int)value;
            if (resId > 0)
                targetView.Background = ContextCompat.GetDrawable(targetView.Context, resId);
            else
                targetView.Background = default(Drawable);
        }
    }
}
