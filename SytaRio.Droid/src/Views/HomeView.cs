using System.Linq;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Android.App;
using Android.Locations;
using Android.Views;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// The home screen: the activity of the tabs, which hosts the tab fragments, and so the current
    /// activity of the services they call. A tap on a tracking notification opens it. It shows the
    /// screen of the selected tab, which its tab buttons choose, and the trip a link that opened the
    /// app asked for.
    /// It is also the map home the sheets open from (no map is drawn): its buttons open the search,
    /// the trip planner and the alerts of the route shown, and it takes what the screens hand to the
    /// map: a direction chosen from the departures (SelectRouteMessage) or a recent stop
    /// (ShowStopMessage) opens that stop's arrivals, kept among the recent stops; a search result
    /// (SearchRouteMessage) becomes an end of the trip, or the place whose departures the home tab
    /// lists.
    /// While the location is permitted and the home is in front, the device's location, from the
    /// location manager, is the user location and the place whose departures are listed.
    /// </summary>
    [Activity(Name = "sytario.droid.views.HomeView")]
    public class HomeView : BaseActivity<TabsViewModel>
    {
        private int _selectedTabIndex = -1;
        private IMvxViewModel _tabViewModel;
        private TripPlannerViewModel _tripPlanner;
        private string _alertsRouteId;
        private MvxSubscriptionToken _selectRouteToken;
        private MvxSubscriptionToken _showStopToken;
        private MvxSubscriptionToken _searchRouteToken;
        private LocationTrackingListener _locationListener;

        private static IMvxNavigationService NavigationService => Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        private static ISytaRioApiService ApiService => Mvx.IoCProvider.Resolve<ISytaRioApiService>();
        private static SytaRio.Core.ILocationService LocationService => Mvx.IoCProvider.Resolve<SytaRio.Core.ILocationService>();
        private static AppState AppState => Mvx.IoCProvider.Resolve<IAppStateService<AppState>>().AppState;

        /// <summary>The trip planned from the home: one for the session, as the map home keeps its trip.</summary>
        private TripPlannerViewModel TripPlanner => _tripPlanner ??= new TripPlannerViewModel();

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
            // The device's location is asked for first, so the tab and a linked trip start from it.
            _locationListener = new LocationTrackingListener(LocationManager.GpsProvider);
            _locationListener.OnLocationChangedEvent += (s, location) => _ = OnLocationChanged(location.ToCoordinates());
            RequestLocationUpdates();

            var bindingSet = this.CreateBindingSet<HomeView, TabsViewModel>();
            bindingSet.Bind(this).For(v => v.SelectedTabIndex).To(vm => vm.DataService.SelectedTabIndex);
            bindingSet.Apply();

            FindViewById(Resource.Id.tab_home).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.HomeViewIndex;
            FindViewById(Resource.Id.tab_fare).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.FareViewIndex;
            FindViewById(Resource.Id.tab_recent).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.RecentStopsViewIndex;
            FindViewById(Resource.Id.tab_menu).Click += (s, e) => ViewModel.DataService.SelectedTabIndex = TabsViewModel.MenuViewIndex;
            FindViewById(Resource.Id.search_button).Click += (s, e) => _ = ShowSearch();
            FindViewById(Resource.Id.plan_trip_button).Click += (s, e) => _ = ShowTripPlanner();
            FindViewById(Resource.Id.alerts_button).Click += (s, e) => _ = NavigationService.Navigate<object>(typeof(RouteAlertsViewModel), _alertsRouteId);

            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _selectRouteToken = messenger.SubscribeOnMainThread<SelectRouteMessage>(m => _ = OnDirectionChosen(m.PreferredDirection));
            _showStopToken = messenger.SubscribeOnMainThread<ShowStopMessage>(m => _ = OnRecentStopChosen(m.StopDetails));
            _searchRouteToken = messenger.SubscribeOnMainThread<SearchRouteMessage>(m => _ = OnSearchResultChosen(m));

            _ = ShowLinkedTrip();
        }

        /// <summary>Back in front, the location may have been permitted meanwhile.</summary>
        protected override void OnResume()
        {
            base.OnResume();
            RequestLocationUpdates();
        }

        protected override void OnPause()
        {
            ((LocationManager)GetSystemService(Android.Content.Context.LocationService)).RemoveUpdates(_locationListener);
            base.OnPause();
        }

        /// <summary>While the location is permitted, the last known fix, then each new one, come to the home.</summary>
        private void RequestLocationUpdates()
        {
            if (Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>().Result != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                return;
            var locationManager = (LocationManager)GetSystemService(Android.Content.Context.LocationService);
            locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, _locationListener);
            if (locationManager.GetLastKnownLocation(LocationManager.GpsProvider) is { } lastFix)
                _locationListener.OnLocationChanged(lastFix);
        }

        /// <summary>
        /// A fix is the user location and the place whose departures are listed, as on the map home
        /// of the other platform; the first one lists them.
        /// </summary>
        private async Task OnLocationChanged(Coordinates location)
        {
            var isFirst = AppState.UserLocation == null;
            AppState.UserLocation = LocationService.CurrentLocation = location;
            if (isFirst)
                await Mvx.IoCProvider.Resolve<NearbyArrivalsService>().RefreshRoutes();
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

            if (_tabViewModel != null)
                await NavigationService.Close(_tabViewModel);
            _tabViewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            await NavigationService.Navigate(_tabViewModel);
        }

        /// <summary>The search looks around the map's centre, which is where the home's departures are.</summary>
        private Task ShowSearch()
        {
            AppState.CurrentMapView = new MapViewSettings(LocationService.CurrentLocation, Constants.DefaultMapZoom);
            return NavigationService.Navigate<SearchViewModel>();
        }

        private Task ShowTripPlanner() => NavigationService.Navigate(TripPlanner, (object)new CallbackParameter());

        /// <summary>
        /// The trip the link asked for (kept by the URL scheme service) opens in the trip planner,
        /// which searches it, as the map home does on the other platform; the link is then used.
        /// </summary>
        private async Task ShowLinkedTrip()
        {
            var urlSchemeService = Mvx.IoCProvider.Resolve<IUrlSchemeService>();
            if (urlSchemeService.UrlScheme is not { } scheme)
                return;
            TripPlanner.SetTo(new Coordinates { Latitude = scheme.EndLocation.Lat.GetValueOrDefault(), Longitude = scheme.EndLocation.Lng.GetValueOrDefault() }, scheme.EndLocation.Address);
            if (scheme.StartLocation != null)
                TripPlanner.SetFrom(new Coordinates { Latitude = scheme.StartLocation.Lat.GetValueOrDefault(), Longitude = scheme.StartLocation.Lng.GetValueOrDefault() }, scheme.StartLocation.Address);
            urlSchemeService.ClearUrlScheme();
            await ShowTripPlanner();
            if (TripPlanner.FindItinerary.CanExecute())
                await TripPlanner.FindItinerary.ExecuteAsync();
        }

        /// <summary>
        /// A direction chosen from the departures: its arrivals at the stop of its next arrival. The
        /// departures closed themselves to hand it over, so the home tab is shown again.
        /// </summary>
        private async Task OnDirectionChosen(DirectionInfoItemViewModel direction)
        {
            await ShowStop(direction, direction.FirstArrival.OnStop.Stop);
            await ShowSelectedTab();
        }

        /// <summary>A recent stop is shown on the map: the home tab, with the stop's arrivals.</summary>
        private async Task OnRecentStopChosen(StopDetails stop)
        {
            ViewModel.DataService.SelectedTabIndex = TabsViewModel.HomeViewIndex;
            await ShowStop(stop);
        }

        /// <summary>
        /// A search result used as an end of the trip goes to the trip planner; any other, as the map
        /// home shows it, becomes the place whose departures the home tab lists (a stop's alone).
        /// </summary>
        private async Task OnSearchResultChosen(SearchRouteMessage message)
        {
            var item = message.Item;
            if (message.Action is ActionType.UseAsTo or ActionType.UseAsFrom)
            {
                if (message.Action == ActionType.UseAsTo)
                    TripPlanner.SetTo(item.Coordinates, item.Title);
                else
                    TripPlanner.SetFrom(item.Coordinates, item.Title);
                await ShowTripPlanner();
                return;
            }

            LocationService.CurrentLocation = item.Coordinates;
            AppState.SelectedStop = (item as StopResultItemViewModel)?.Item;
            ViewModel.DataService.SelectedTabIndex = TabsViewModel.HomeViewIndex;
            await Mvx.IoCProvider.Resolve<NearbyArrivalsService>().RefreshRoutes();
        }

        /// <summary>The stop's arrivals in the direction of its route that the stop details name.</summary>
        private async Task ShowStop(StopDetails stop)
        {
            var routeInfo = await ApiHelpers.ProcessApiRequest(() => ApiService.FullRouteInfo(stop.RouteId));
            var direction = routeInfo == null ? null : ApiHelpers.ConvertFullRouteInfo(routeInfo).Directions.FirstOrDefault(d => d.Id == stop.RouteDirectionId);
            if (direction != null)
                await ShowStop(direction, stop);
        }

        /// <summary>
        /// The stop's arrivals in the direction, kept among the recent stops; the alerts button
        /// shows while its route has alerts. The stop's sheet asks the home for another direction
        /// (the directions through the stop) and to track the stop.
        /// </summary>
        private Task ShowStop(DirectionInfoItemViewModel direction, Stop stop)
        {
            _alertsRouteId = direction.RouteReference?.HasAlerts == true ? direction.RouteId : null;
            FindViewById(Resource.Id.alerts_button).Visibility = _alertsRouteId == null ? ViewStates.Gone : ViewStates.Visible;
            var stopDetails = new StopDetails(stop, direction.RouteId, direction.Id, direction.Cardinal)
            {
                RouteName = direction.RouteReference?.Name,
                RouteDirection = direction.Title
            };
            HomeViewModel.AddStopToRecentStops(Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>(), stopDetails);
            return NavigationService.Navigate<object>(typeof(StopViewModel), new StopViewModel.Parameter
            {
                Direction = direction,
                Stop = stop,
                OnChangeDirection = _ => PickDirection(stop),
                OnTrackBusStop = _ =>
                {
                    HomeViewModel.StartBusStopTracking(Mvx.IoCProvider.Resolve<ITrackingService>(), stop, stopDetails);
                    return Task.CompletedTask;
                },
            });
        }

        /// <summary>The directions of the routes through the stop; the one picked is shown at the stop.</summary>
        private async Task PickDirection(Stop stop)
        {
            var stopArrivals = await ApiHelpers.ProcessApiRequest(() => ApiService.GetStopArrivals(stop.StopId));
            if (stopArrivals?.Routes == null)
                return;
            await NavigationService.Navigate<object>(typeof(DirectionPickerViewModel), new DirectionPickerViewModel.Parameter
            {
                Directions = stopArrivals.Routes.SelectMany(r => r.Directions.Select(d => new DirectionItem
                {
                    DirectionId = d.DirectionId,
                    DirectionName = d.DirectionVariants?.FirstOrDefault()?.CardinalDirection,
                    RouteId = r.RouteId,
                    RouteNumber = r.RouteName,
                    RouteColor = r.RouteColor
                })).ToList(),
                OnDirectionPicked = (picker, picked) => ShowStop(new StopDetails(stop, picked.RouteId, picked.DirectionId, picked.DirectionName)),
            });
        }
    }
}
