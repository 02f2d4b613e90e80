/*
 * Shows the alerts for a route in its own activity, with a toolbar that has an up button. The
 * toolbar title is read from the view model once, at creation. The loading indicator's visibility
 * follows IsBusy through the "Visibility" converter.
 */
using Android.OS;
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class RouteAlertsView : BaseActivity<RouteAlertsViewModel>
    {
        protected override bool HasLoadingIndicator { get { return true; } }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_route_alerts);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.RouteInfoToolbar)!;
            SetSupportActionBar(toolbar);
            SupportActionBar!.SetDisplayHomeAsUpEnabled(true);
            // This is a plain assignment, not a binding, so a later change to Title does not
            // update the action bar.
            SupportActionBar!.Title = ViewModel.Title;

            var set = this.CreateBindingSet<RouteAlertsView, RouteAlertsViewModel>();
            set.Bind(LoadingIndicator)
                .For(v => v.Visibility)
                .To(vm => vm.IsBusy)
                .WithConversion("Visibility")
                .OneWay();

            set.Apply();
        }
    }
}
