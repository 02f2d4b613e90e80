/*
 * Shows the Arrivals screen with a toolbar that has up navigation and the view model's title, plus
 * a loading indicator whose visibility follows the view model's loading state.
 */
using AndroidX.AppCompat.Widget;
using Android.OS;
using SytaRio.Core.ViewModels;
using CheeseBind;
using MvvmCross.Binding.BindingContext;

namespace SytaRio.Droid.Views
{
    public class ArrivalsView : BaseActivity<ArrivalsViewModel>
    {
        protected override bool HasLoadingIndicator => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ArrivalsView);
            SetToolbar();

            var set = this.CreateBindingSet<ArrivalsView, ArrivalsViewModel>();

            // Binds one way from IsLoading through the Visibility converter. When IsLoading is
            // true the indicator is Visible, and when it is false the indicator is Gone.
            set.Bind(this.LoadingIndicator)
               .For(v => v.Visibility)
               .To(vm => vm.IsLoading)
               .WithConversion("Visibility", null)
               .OneWay();

            set.Apply();
        }

        void SetToolbar()
        {
            // Must run after SetContentView, because the toolbar is looked up in the inflated
            // layout.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            SupportActionBar.Title = ViewModel.Title;
        }
    }
}
