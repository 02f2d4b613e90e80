/*
 * One-way binding that resizes one of two schedule panels inside a RelativeLayout from a bool. The
 * constructor's top flag chooses the panel: the top one is pinned to the parent top and the other
 * to the parent bottom. When the value is true the panel fills the parent but keeps a margin on
 * the side facing the other panel; when false it gets a fixed height and no margins. All sizes are
 * given in dp and converted to pixels for the current screen through DpiToPixels.
 */
using System;

using Android.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using static Android.App.Application;

namespace SytaRio.Droid
{
    public class ScheduleExpandedCollapsedBinding : MvxAndroidTargetBinding
 {
        /// <summary>
        /// Fixed at construction; decides which of the two layouts SetValueImpl applies.
        /// </summary>
        private readonly bool _top;

        public override Type TargetValueType => typeof(bool);
        public override MvvmCross.Binding.MvxBindingMode DefaultMode => MvvmCross.Binding.MvxBindingMode.OneWay;

        public ScheduleExpandedCollapsedBinding(View view, bool top) : base(view)
        {
            _top = top;
        }

        protected override void SetValueImpl(object target, object value)
        {
            var val = (bool)value;
            var view = (View)target;
            if (_top)
            {
                if (val)
                {
                    var layoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    layoutParameters.AddRule(LayoutRules.AlignParentTop);
                    // True: full size with a 115 dp bottom margin, leaving the lowest 115 dp of
                    // the parent uncovered.
                    layoutParameters.SetMargins(0, 0, 0, DpiToPixels(115)); // Set your desired margins here (left, top, right, bottom)
                    view.LayoutParameters = layoutParameters;
                }
                else
                {
                    // False: a fixed 130 dp strip at the top of the parent.
                    var layoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, DpiToPixels(130));
                    layoutParameters.AddRule(LayoutRules.AlignParentTop);
                    layoutParameters.SetMargins(0, 0, 0, 0); // Set your desired margins here (left, top, right, bottom)
                    view.LayoutParameters = layoutParameters;
                }
            }
            else
            {
                if (val)
                {
                    var layoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    layoutParameters.AddRule(LayoutRules.AlignParentBottom);
                    // True: full size with a 90 dp top margin, leaving the top 90 dp of the parent
                    // uncovered.
                    layoutParameters.SetMargins(0, DpiToPixels(90), 0, 0); // Set your desired margins here (left, top, right, bottom)
                    view.LayoutParameters = layoutParameters;
                }
                else
                {
                    // False: a fixed 203 dp strip at the bottom of the parent.
                    var layoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, DpiToPixels(203));
                    layoutParameters.AddRule(LayoutRules.AlignParentBottom);
                    layoutParameters.SetMargins(0, 0, 0, 0); // Set your desired margins here (left, top, right, bottom)
                    view.LayoutParameters = layoutParameters;
                }
            }
        }

        /// <summary>
        /// Converts density-independent pixels to pixels: ApplyDimension multiplies by the display
        /// density and the int cast truncates, so 115 at density 2.75 gives 316.25, returned as
        /// 316.
        /// </summary>
        private int DpiToPixels(int dpi)
        {
            const Android.Util.ComplexUnitType unit = Android.Util.ComplexUnitType.Dip;
            return (int)Android.Util.TypedValue.ApplyDimension(unit, dpi, Context.Resources.DisplayMetrics);
        }
    }
}
