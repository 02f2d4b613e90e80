/*
 * Binds one way from a source value to the button's title in the Normal state. A value that is not
 * a string clears the title, and a target that is not a UIButton is ignored.
 */
using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using UIKit;

namespace SytaRio.iOS;

public class MvxUIButtonTitleBinding : MvxTargetBinding
{
    public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

    public override Type TargetValueType => typeof (string);

    public MvxUIButtonTitleBinding(object target) : base(target)
    {
    }

    public override void SetValue(object value)
    {
        var button = Target as UIButton;
        button?.SetTitle(value as string, UIControlState.Normal);
    }
}
