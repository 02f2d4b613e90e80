/*
 * Shows the Account screen with a toolbar that has up navigation and a help menu item. It gives
 * its view model a callback that clears WebView cookies and web storage.
 */
using AndroidX.AppCompat.Widget;
using Android.OS;
using Android.Views;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using Android.Webkit;
using System.Threading.Tasks;

namespace SytaRio.Droid.Views
{
    public class AccountView : BaseActivity<AccountViewModel>
    {
        [BindView(Resource.Id.toolbar)]
        AndroidX.AppCompat.Widget.Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The view model holds this callback and can invoke it to wipe WebView state. It is
            // assigned straight after base setup, before the layout is inflated.
            ViewModel.ClearWebViewCache = OnClearWebViewCache;

            SetContentView(Resource.Layout.AccountView);

            Cheeseknife.Bind(this);
            SetToolbar();

            var set = this.CreateBindingSet<AccountView, AccountViewModel>();
            set.Apply();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MenuHelp, menu);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Help runs only if its command can execute. ExecuteAsync is not awaited, and true is
            // returned to mark the item as handled.
            if (item.ItemId == Resource.Id.menu_help && ViewModel.ShowHelp.CanExecute())
            {
                ViewModel.ShowHelp.ExecuteAsync();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        void SetToolbar()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        Task OnClearWebViewCache()
        {
            // RemoveAllCookies with a null callback gives no completion report. Flush then writes
            // the cookie store to persistent storage, and DeleteAllData clears web storage. All
            // calls are made synchronously, so a completed task is returned.
            CookieManager.Instance.RemoveAllCookies(null);
            CookieManager.Instance.Flush();
            WebStorage.Instance.DeleteAllData();
            return Task.CompletedTask;
        }
    }
}
