using System.Threading.Tasks;
using Android.App;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// The home screen: the activity of the tabs, which hosts the tab fragments, and so the current
    /// activity of the services they call. A tap on a tracking notification opens it. It shows the
    /// screen of the selected tab; a tap on a tab of its tab bar selects it.
    /// </summary>
    [Activity(Name = "sytario.droid.views.HomeView")]
    public class HomeView : BaseActivity<TabsViewModel>
    {
        private int _selectedTabIndex = -1;
        private IMvxViewModel _tabViewModel;

        /// <summary>Follows the tabs' selected index; each new one shows its tab's screen.</summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                if (_selectedTabIndex == value)
                    return;
                _selectedTabIndex = value;
                _ = MainThreadDispatcher.ExecuteOnMainThreadAsync(ShowSelectedTab);
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.home_view);

            var bindingSet = this.CreateBindingSet<HomeView, TabsViewModel>();
            bindingSet.Bind(this).For(v => v.SelectedTabIndex).To(vm => vm.DataService.SelectedTabIndex);
            bindingSet.Apply();

            FindViewById(Resource.Id.tab_home).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.HomeViewIndex;
            FindViewById(Resource.Id.tab_fare).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.FareViewIndex;
            FindViewById(Resource.Id.tab_recent_stops).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.RecentStopsViewIndex;
            FindViewById(Resource.Id.tab_menu).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.MenuViewIndex;
        }

        /// <summary>The tab's screen takes the place of the one shown before.</summary>
        private async Task ShowSelectedTab()
        {
            var index = _selectedTabIndex;
            var viewModelType =
                index == TabsViewModel.FareViewIndex ? typeof(TicketViewModel) :
                index == TabsViewModel.RecentStopsViewIndex ? typeof(RecentStopsViewModel) :
                index == TabsViewModel.MenuViewIndex ? typeof(MenuViewModel) :
                typeof(NextTransportViewModel);

            var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            if (_tabViewModel != null)
                await navigationService.Close(_tabViewModel);
            _tabViewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            await navigationService.Navigate(_tabViewModel);
        }
    }
}
