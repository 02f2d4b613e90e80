/*
 * Loads arrivals near the current location, turns them into route items and announces the result.
 * RefreshRoutes fetches arrivals, puts recently viewed routes first, carries over each route's
 * expanded state from the previous list, stores the list in CurrentRoutes and publishes
 * NearbyArrivalsUpdatedMessage. StartAutoRefresh hooks a timer whose ticks call RefreshRoutes
 * again, and StopAutoRefresh unhooks it. ConvertArrivals separately builds a route list, unique by
 * route id, from the arrivals of several stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Data;
using SytaRio.Core.Helpers;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels.Items;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Core
{
    public class NearbyArrivalsService
    {
        private ITimerService _timerService = null;
        private ILocationService _locationService = null;
        private ISytaRioApiService _apiService = null;
        private ILatestViewedDataService _lastViewedDataService = null;

        bool _isRefreshInProgress = false;

        public NearbyArrivalsService()
        {


        }

        /// <summary>
        /// Resolved from the IoC container on first access and kept in the field; the other three
        /// service properties work the same way.
        /// </summary>
        ISytaRioApiService ApiService
        {
            get { return _apiService ?? (_apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>()); }
        }

        ILocationService LocationService
        {
            get { return _locationService ?? (_locationService = Mvx.IoCProvider.Resolve<ILocationService>()); }
        }

        ILatestViewedDataService LastViewedDataService
        {
            get { return _lastViewedDataService ?? (_lastViewedDataService = Mvx.IoCProvider.Resolve<ILatestViewedDataService>()); }
        }

        ITimerService TimerService
        {
            get { return _timerService ?? ( _timerService = Mvx.IoCProvider.Resolve<ITimerService>()); }
        }

        /// <summary>
        /// defaultLocation is used only when the location service has no current location.
        /// </summary>
        public async Task RefreshRoutes(Coordinates defaultLocation = null)
        {
            var scope = TracedJobsScope.Create();

            var currentLocation = LocationService.CurrentLocation ?? defaultLocation;


            var routes = new List<RouteInfoItemViewModel>();
            using (new TracedJobsScope(scope, "GetLocationRoutes"))
            {
                var arrivals = await ApiService.Arrivals(currentLocation.Latitude, currentLocation.Longitude);


                // Maps each route id of the previous list to its expanded flag, so a refresh keeps
                // opened routes open; ids there must be unique, since Add throws on a repeated
                // key.
                var restoredRoutes = new Dictionary<string, bool>();
                if (CurrentRoutes != null)
                    foreach (var r in CurrentRoutes)
                    {
                        restoredRoutes.Add(r.Route.RouteId, r.IsExpanded);
                    }

                //LatestViewed 
                arrivals.Sort((p1, p2) => {
                    var lastViewed1 = LastViewedDataService.Get(l => l.RouteId == p1.RouteId).FirstOrDefault();
                    var lastViewed2 = LastViewedDataService.Get(l => l.RouteId == p2.RouteId).FirstOrDefault();
                    if (lastViewed1 != null && lastViewed2 !=null)
                    {
                        return lastViewed2.DateUtc.CompareTo(lastViewed1.DateUtc);
                    }
                    if (lastViewed1 == null && lastViewed2 == null)
                    {
                        return p1.RouteName.CompareTo(p2.RouteName);
                    }
                    // Exactly one side has a record here; 1 moves p1 after the viewed p2, and -1
                    // keeps the viewed p1 ahead.
                    return lastViewed1 == null && lastViewed2 != null ? 1 : -1;
                });

                foreach (var item in arrivals)
                {
                    // Routes that were not in the previous list start collapsed.
                    routes.Add(new RouteInfoItemViewModel(item)
                    {
                        IsExpanded =
                            restoredRoutes.ContainsKey(item.RouteId) ? restoredRoutes[item.RouteId] : false
                    });
                }

                RouteArrival topRoute = null;

                CurrentRoutes = routes;

                // topRoute is still null here, so whenever the list has entries it becomes the
                // first route.
                if (CurrentRoutes.Count > 0 && topRoute == null)
                    topRoute = CurrentRoutes[0].Route;
                // The first route is forced open when it is the only one or its arrival is
                // realtime; with an empty list topRoute stays null and routes[0] is never read.
                if (CurrentRoutes.Count == 1 || (topRoute != null && topRoute.Arrival.OnStop.IsRealtime))
                {
                    if(!routes[0].IsExpanded)
                        routes[0].IsExpanded = true;
                }

                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new NearbyArrivalsUpdatedMessage(this) { Routes = CurrentRoutes });
            }
        }
        /// <summary>
        /// The IsEnabled check keeps repeated calls from subscribing the tick handler twice.
        /// </summary>
        public void StartAutoRefresh()
        {
            if (!TimerService.IsEnabled)
            {
                TimerService.Tick += TimerService_Tick;
                TimerService.Timeout = TimeSpan.FromMinutes(Common.Constants.ArrivalsAutoRefreshInMinutes);
                TimerService.Start();
            }
        }

        /// <summary>
        /// Ticks pass no default location, so timed refreshes rely on the location service's
        /// current location.
        /// </summary>
        void TimerService_Tick(object sender, EventArgs e)
        {
            if (!_isRefreshInProgress)
            {
                ActionHelper.SafeExecute(async () => await RefreshRoutes());
            }
        }

        public void StopAutoRefresh()
        {
            if (TimerService.IsEnabled)
            {
                TimerService.Tick -= TimerService_Tick;
                TimerService.Stop();
            }
        }

        public bool IsAutoRefreshEnabled { get; private set; }

        /// <summary>
        /// The routes serving the given stops, one entry per route, in the order the stops list
        /// them.
        /// </summary>
        public static async Task<List<RouteInfoItemViewModel>> ConvertArrivals(List<Stop> stops)
        {
            // A null stop list yields null rather than an empty list.
            if (stops == null)
            {
                return null;
            }

            var apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();
            var routes = new List<RouteInfoItemViewModel>();
            // Stops are queried one at a time, and a null response or route list counts as no
            // routes.
            foreach (var stop in stops)
            {
                var stopArrivals = await apiService.GetStopArrivals(stop.StopId);
                foreach (var routeInfo in stopArrivals?.Routes ?? new List<FullRouteInfo>())
                {
                    // Keeps the first occurrence of each route id: stops X (routes 1, 2) and Y
                    // (routes 2, 3) give 1, 2, 3.
                    if (routes.All(r => r.Id != routeInfo.RouteId))
                    {
                        routes.Add(ApiHelpers.ConvertFullRouteInfo(routeInfo));
                    }
                }
            }

            return routes;
        }

        public class NearbyArrivalsUpdatedMessage : MvxMessage
        {
            public NearbyArrivalsUpdatedMessage(object sender) : base(sender) { }
            public List<RouteInfoItemViewModel> Routes;
        }


        public List<RouteInfoItemViewModel> CurrentRoutes { get; private set; }
    }
}
