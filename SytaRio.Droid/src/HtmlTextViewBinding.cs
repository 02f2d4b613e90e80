using System;
using Android.Text;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;

namespace SytaRio.Droid.Binding
{
    /// <summary>
    /// Shows styled text: a converted span as it is, any other value read as HTML.
    /// </summary>
    public class HtmlTextViewBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public HtmlTextViewBinding(TextView view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((TextView)target).TextFormatted = value as ISpanned ?? Html.FromHtml(value?.ToString() ?? string.Empty, FromHtmlOptions.ModeCompact);
        }
    }
}
