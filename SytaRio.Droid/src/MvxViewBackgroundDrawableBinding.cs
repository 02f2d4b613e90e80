/*
 * One-way binding whose declared value type is Drawable but which also accepts a Color. The
 * Drawable check runs first, then the Color check. A value of any other type, null included,
 * leaves the view's current background untouched.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxViewBackgroundDrawableBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(Drawable);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxViewBackgroundDrawableBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var targetView = (View)target;

            if (value is Drawable backgroundDrawable)
                targetView.Background = backgroundDrawable;
            else if (value is Color backgroundColor)
                targetView.SetBackgroundColor(backgroundColor);
        }
    }
}
