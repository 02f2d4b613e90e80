using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using UIKit;

namespace SytaRio.iOS;

/// <summary>
/// One-way binding of a view's accessibility label, the text VoiceOver reads for it.
/// </summary>
public class MvxAccessibilityBinding : MvxTargetBinding
{
    public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

    public override Type TargetValueType => typeof(string);

    public MvxAccessibilityBinding(UIView target) : base(target)
    {
    }

    public override void SetValue(object value)
    {
        // A non-string value is passed as null, which clears the label.
        if (Target is UIView view)
            view.AccessibilityLabel = value as string;
    }
}
