/*
 * Binds a UIButton property two ways: each time the button raises ValueChanged, its Selected value
 * is pushed back to the source. The handler is attached in the constructor and detached on
 * disposal.
 */
using System;
using System.Reflection;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using UIKit;

namespace SytaRio.iOS;

public class MvxUIButtonSelectedTargetBinding : MvxPropertyInfoTargetBinding<UIButton>
{
    public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

    public MvxUIButtonSelectedTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
    {
        View.ValueChanged += HandleValueChanged;
    }

    private void HandleValueChanged(object sender, EventArgs e)
    {
        UIButton view = View;
        if (view != null)
        {
            FireValueChanged(view.Selected);
        }
    }

    protected override void Dispose(bool isDisposing)
    {
        base.Dispose(isDisposing);
        // Only managed disposal detaches the handler; the finalizer path leaves the view alone.
        if (!isDisposing) return;

        UIButton view = View;
        if (view != null)
        {
            view.ValueChanged -= HandleValueChanged;
        }
    }
}
