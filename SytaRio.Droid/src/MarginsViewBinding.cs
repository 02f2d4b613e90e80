/*
 * One-way MvvmCross target binding that takes a bool and, when it is true, gives the view
 * full-size RelativeLayout parameters that align it to the parent top with zero margins.
 */
using System;

using Android.Views;
using MvvmCross.Platforms.Android.Binding.Target;
using Android.Widget;

namespace SytaRio.Droid
{
    public class MarginsViewBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(bool);
        public override MvvmCross.Binding.MvxBindingMode DefaultMode => MvvmCross.Binding.MvxBindingMode.OneWay;

        public MarginsViewBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var view = (View)target;
            var val = (bool)value;

            // A false value leaves the current layout parameters untouched, so this binding cannot
            // restore an earlier layout.
            if (val)
            {
                // The AlignParentTop rule only takes effect when the view's parent is a
                // RelativeLayout.
                var layoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                layoutParameters.AddRule(LayoutRules.AlignParentTop);
                layoutParameters.SetMargins(0, 0, 0,0);
                view.LayoutParameters = layoutParameters;
            }
        }
    }
}
