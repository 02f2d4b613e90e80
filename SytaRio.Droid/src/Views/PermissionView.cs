/*
 * One step of a permission flow, showing its step counter and an icon chosen by permission type.
 * The activity is kept out of the recents list.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using CheeseBind;
using MvvmCross.Commands;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Binding;

namespace SytaRio.Droid.Views;

[Activity(Name = "sytario.droid.views.PermissionView",
    ExcludeFromRecents = true)]
public class PermissionView : BaseActivity<PermissionViewModel>
{
    [BindView(Resource.Id.stepIndicator)]
    TextView _stepIndicator;

    [BindView(Resource.Id.icon)]
    ImageView _iconView;

    public string StepText
    {
        get => _stepIndicator.Text;
        // Whenever the binding pushes a StepNumber, the text is rebuilt from the view model, so
        // step 2 of 3 shows "2 of 3".
        set => _stepIndicator.Text = $"{ViewModel.StepNumber} of {ViewModel.TotalSteps}";
    }

    public string IconResourceName
    {
        get => string.Empty;
        set
        {
            // Unknown names fall back to the location icon.
            var iconName = value switch
            {
                "location" => "ic_permission_location",
                "notifications" => "ic_permission_notifications",
                "bluetooth" => "ic_permission_bluetooth",
                _ => "ic_permission_location"
            };

            var iconResId = Resources.GetIdentifier(iconName, "drawable", PackageName);
            // GetIdentifier returns 0 when no drawable has that name, and the current image is
            // then left unchanged.
            if (iconResId != 0)
            {
                _iconView.SetImageResource(iconResId);
            }
        }
    }

    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        SetContentView(Resource.Layout.permission_view);
        Cheeseknife.Bind(this);

        var bindingSet = this.CreateBindingSet<PermissionView, PermissionViewModel>();
        // StepNumber feeds StepText, and IconName feeds IconResourceName.
        bindingSet.Bind(this).For(v => v.StepText).To(vm => vm.StepNumber);
        bindingSet.Bind(this).For(v => v.IconResourceName).To(vm => vm.IconName);
        bindingSet.Apply();
    }


    public override void OnBackPressed()
    {
        // Prevent user from going back while in permission flow
    }
}
