/*
 * Keeps a list of upcoming departures for nearby routes on screen while the view is active.
 * Activate copies the service's cached routes into Directions, subscribes once to the service's
 * update message, starts its automatic refresh and asks for an immediate refresh when nothing is
 * cached. Deactivate stops the refresh and drops the subscription. Every update rebuilds
 * Directions from the service's CurrentRoutes, limited to the stop held in the shared app state
 * when one is selected. Choosing a direction closes this screen and hands the direction on through
 * the messenger.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core.ViewModels
{
    public class NextTransportViewModel : BaseViewModel
    {
        private readonly NearbyArrivalsService _nearbyArrivalsService;
        private MvxSubscriptionToken _arrivalsMessageToken;
		/// <summary>
		/// Snapshot of the service's CurrentRoutes taken at the last update; it is null until the
		/// service has routes.
		/// </summary>
		List<RouteInfoItemViewModel> _routes;

		public NextTransportViewModel(NearbyArrivalsService nearbyArrivalsService)
        {
            Directions = new ObservableRangeCollection<DirectionInfoItemViewModel>();
            ShowDirectionOnMap = new MvxCommand<DirectionInfoItemViewModel>(OnShowDirectionOnMapExecuted);
            _nearbyArrivalsService = nearbyArrivalsService;
            // The new arrivals come back through the update message, like the automatic refresh.
            RefreshArrivals = new MvxAsyncCommand(() => _nearbyArrivalsService.RefreshRoutes());
        }

        public string Title => AppStrings.TabsViewExplore;

        public override void Activate()
        {
            base.Activate();

			UpdateNearbyArrivals();
			// The token check keeps repeated Activate calls from adding a second handler;
			// Deactivate clears it so the next activation subscribes again.
			if(_arrivalsMessageToken == null)
			{
				_arrivalsMessageToken = MessengerService.SubscribeOnMainThread<NearbyArrivalsService.NearbyArrivalsUpdatedMessage>(OnArrivalsUpdated);
			}
            _nearbyArrivalsService.StartAutoRefresh();
            // With nothing cached yet (no other screen has refreshed the nearby arrivals), they
            // are refreshed now rather than at the first tick.
            if (Routes == null)
                ActionHelper.SafeExecute(() => _nearbyArrivalsService.RefreshRoutes());

        }

        public override void Deactivate()
        {
            base.Deactivate();
            _nearbyArrivalsService.StopAutoRefresh();

			if (_arrivalsMessageToken != null) 
			{
				MessengerService.Unsubscribe<NearbyArrivalsService.NearbyArrivalsUpdatedMessage>(_arrivalsMessageToken);
				_arrivalsMessageToken = null;
			}
        }

		public List<RouteInfoItemViewModel> Routes { 
			get
			{
				return _routes; 
			}
			set
			{
				SetProperty(ref _routes, value);
			}
		}

        public ObservableRangeCollection<DirectionInfoItemViewModel> Directions
        {
            get;
            set;
        }

        public MvxCommand<DirectionInfoItemViewModel> ShowDirectionOnMap
        {
            get;
            set;
        }

        public MvxAsyncCommand RefreshArrivals { get; }

        /// <summary>
        /// Lists the directions of every stop nearby again, not only those of the selected stop.
        /// </summary>
        public void ResetSelectedStop()
        {
            AppStateService.AppState.SelectedStop = null;
            UpdateNearbyArrivals();
        }

		private void UpdateNearbyArrivals()
		{
			Routes = _nearbyArrivalsService.CurrentRoutes;

			if (Routes != null)
			{
				var selectedStop = AppStateService.AppState.SelectedStop;
				Directions.Clear();
				var filteredDirections = new List<DirectionInfoItemViewModel>();

				foreach(var route in Routes){
					foreach (var direction in route.Directions)
					{
						// With a stop selected, a direction is kept only when its first arrival is
						// at that stop, and one with no arrivals is skipped. Example: with
						// selected stop id 12, a direction whose first arrival is at stop 12 is
						// kept, and one at stop 15 is skipped.
						if (selectedStop != null && (!(direction?.Arrivals?.Count > 0) || direction?.Arrivals[0]?.OnStop?.Stop?.StopId != selectedStop.StopId))
						{
							continue;
						}
						direction.UpdateArrivals();
						filteredDirections.Add(direction);
					}
				}

				// Directions without a first arrival are dropped, and the rest are listed soonest
				// first by the first arrival's real-time UTC.
				Directions.AddRange(filteredDirections
					.Where(d => d?.FirstArrival != null)
					.OrderBy(d => d?.FirstArrival?.OnStop?.RealTimeUtc));
			}
		}

		private void OnArrivalsUpdated(NearbyArrivalsService.NearbyArrivalsUpdatedMessage obj)
        {
			UpdateNearbyArrivals();
		}

        private void OnShowDirectionOnMapExecuted(DirectionInfoItemViewModel direction)
        {
			NavigationService.Close(this);
			MessengerService.Publish(new SelectRouteMessage(this, direction));
        }
    }
}
