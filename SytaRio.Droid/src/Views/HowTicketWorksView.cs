/*
 * Displays a fixed layout in an activity whose toolbar shows a back arrow, and copies the view
 * model's Title to the activity title once, when the bindings are applied.
 */
using Android.OS;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Binding;

namespace SytaRio.Droid.Views;

public class HowTicketWorksView : BaseActivity<HowTicketWorksViewModel>
{
    [BindView(Resource.Id.toolbar)]
    Toolbar _toolbar;

    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
        SetContentView(Resource.Layout.how_ticket_works_view);
        // Binding must come after SetContentView so that the toolbar field is found in the
        // inflated layout.
        Cheeseknife.Bind(this);

        SetToolbar();

        var bindingSet = this.CreateBindingSet<HowTicketWorksView, HowTicketWorksViewModel>();
        bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
        bindingSet.Apply();
    }

    void SetToolbar()
    {
        SetSupportActionBar(_toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
    }
}
