/*
 * One-way MvvmCross binding that accepts either a Color or a Drawable for a View's background. A
 * Color is applied with SetBackgroundColor and a Drawable replaces the background. Any other
 * value, null included, leaves the background as it was.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxViewBackgroundBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxViewBackgroundBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var targetView = (View)target;

            if (value is Color backgroundColor)
                targetView.SetBackgroundColor(backgroundColor);
            else if (value is Drawable backgroundDrawable)
                targetView.Background = backgroundDrawable;
        }
    }
}
