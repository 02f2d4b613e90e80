/*
 * One-way MvvmCross target binding that writes a bound string into a View's accessibility
 * ContentDescription; a value that is not a string is written as null, which clears the
 * description.
 */
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxContentDescriptionBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxContentDescriptionBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((View)target).ContentDescription = value as string;
        }
    }
}
