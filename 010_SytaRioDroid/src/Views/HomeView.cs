using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Android.App;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// The home screen: the activity of the tabs, which hosts the tab fragments, and so the current
    /// activity of the services they call. A tap on a tracking notification opens it. It shows the
    /// screen of the selected tab, which its tab buttons choose, and the trip a link that opened the
    /// app asked for. It is also the map home the search opens from (no map is drawn).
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
            FindViewById(Resource.Id.tab_recent).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.RecentStopsViewIndex;
            FindViewById(Resource.Id.tab_menu).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.MenuViewIndex;
            FindViewById(Resource.Id.search_button).Click += (s, e) => _ = ShowSearch();

            _ = ShowLinkedTrip();
        }

        /// <summary>The search looks around the map's centre, which is where the home's departures are.</summary>
        private Task ShowSearch()
        {
            Mvx.IoCProvider.Resolve<IAppStateService<AppState>>().AppState.CurrentMapView = new MapViewSettings(Mvx.IoCProvider.Resolve<SytaRio.Core.ILocationService>().CurrentLocation, 14);
            return Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SearchViewModel>();
        }

        /// <summary>
        /// The trip the link asked for (kept by the URL scheme service) opens in the trip planner,
        /// which searches it, as the map home does on the other platform; the link is then used.
        /// </summary>
        private async Task ShowLinkedTrip()
        {
            var urlSchemeService = Mvx.IoCProvider.Resolve<IUrlSchemeService>();
            if (urlSchemeService.UrlScheme is not { } scheme)
                return;
            var tripPlanner = new TripPlannerViewModel();
            tripPlanner.SetTo(new Coordinates { Latitude = scheme.EndLocation.Lat.GetValueOrDefault(), Longitude = scheme.EndLocation.Lng.GetValueOrDefault() }, scheme.EndLocation.Address);
            if (scheme.StartLocation != null)
                tripPlanner.SetFrom(new Coordinates { Latitude = scheme.StartLocation.Lat.GetValueOrDefault(), Longitude = scheme.StartLocation.Lng.GetValueOrDefault() }, scheme.StartLocation.Address);
            urlSchemeService.ClearUrlScheme();
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(tripPlanner, new CallbackParameter());
            if (tripPlanner.FindItinerary.CanExecute())
                await tripPlanner.FindItinerary.ExecuteAsync();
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
