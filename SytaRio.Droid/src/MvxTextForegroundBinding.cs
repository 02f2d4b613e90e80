/*
 * One-way MvvmCross binding that sets a TextView's text colour from a bound Color; the value is
 * unboxed directly, so it must be a Color.
 */
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxTextForegroundBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxTextForegroundBinding(TextView view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((TextView)target).SetTextColor((Color)value);
        }
    }
}
