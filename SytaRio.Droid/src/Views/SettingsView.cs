/*
 * Hosts the settings screen: it inflates the layout, installs its toolbar as the action bar with
 * an up button, and sets the title from the view model.
 */
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class SettingsView : BaseActivity<SettingsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.settingsView);

            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            ActionBar actionBar = SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = ViewModel.Title;
        }
    }
}
