/*
 * One-way MvvmCross binding that tints a FloatingActionButton's background with a bound Color. The
 * colour is wrapped in a single-colour ColorStateList, so every state uses it. The value is
 * unboxed directly, so it must be a Color.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace SytaRio.Droid
{
    public class MvxFabBackgroundBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MvxFabBackgroundBinding(FloatingActionButton view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((View)(FloatingActionButton)target).BackgroundTintList = ColorStateList.ValueOf((Color)value);
        }
    }
}
