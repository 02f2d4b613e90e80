/*
 * Drives the main map screen: the list of routes near the map centre, the route and direction the
 * rider selects, the stop schedule for the stop chosen on that direction, the trip planner panel,
 * and stop or itinerary tracking. It does not draw the map itself. It publishes messenger messages
 * (camera moves, route shapes, buses, itineraries), and the views react to them; results from
 * other pages arrive back as subscribed messages. Three timers share the selection state: one
 * polls vehicles on the selected direction, one refreshes nearby routes after the map centre
 * moves, and one refreshes the stop schedule. Start hooks the property-change handler that
 * persists the map view and triggers route reloads, and Activate and Deactivate switch arrival
 * updates and auto refresh on and off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.ViewModels.Items;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Data;
using SytaRio.Core.Helpers;
using SytaRio.Core.Messenger;
using SytaRio.Core.ServiceLayer.Entities;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
    public partial class HomeViewModel : BaseViewModel
    {
        private readonly ISytaRioApiService _apiService;

        private readonly ILatestViewedDataService _latestViewedDataService;

        private readonly ISettingsService<AppSettings> _settingsService;
        /// <summary>
        /// Polls vehicle positions for the selected direction. It is started by DisplayRoute when a
        /// route is drawn and stopped when the route panel closes.
        /// </summary>
        private ITimerService _timerService;
        /// <summary>
        /// Started each time the map centre changes and stopped by its own first tick, which then
        /// reloads nearby routes for the centre stored last.
        /// </summary>
        private ITimerService _refreshRoutesTimerService;
        /// <summary>
        /// Refreshes the stop schedule. It runs between Start or Activate and Deactivate.
        /// </summary>
        private ITimerService _stopScheduleTimerService;

        private readonly IRoutingService _routingService;
        private readonly NearbyArrivalsService _nearbyArrivalsService;
        private readonly ITrackingService _trackingService;



        private MvxCommand _closeRouteCommand;
        private MvxCommand<DirectionInfoItemViewModel> _showDirectionCommand;
        private MvxCommand _loadStartPositionAdressName;
        private MvxCommand _loadEndPositionAdressName;
        private MvxCommand<JourneyItemViewModel> _showJourneyOnMapCommand;
        private MvxCommand<JourneyItemViewModel> _openJourneyDetailsCommand;
        private MvxCommand _scheduleCommand;
        private MvxCommand _openScheduleCommand;
        private MvxCommand _showAlertsSelectedRouteCommand;
        private MvxCommand _toggleDirectionsMode;
        private MvxCommand _showMyLocation;
        private MvxCommand _expandCollapseBottomPanel;


        /// <summary>
        /// Null until the first nearby load completes; afterwards an empty list means no routes
        /// were found, which IsNearbyRoutesEmpty relies on.
        /// </summary>
        private List<RouteInfoItemViewModel> _currentRoutes;
        private RouteInfoItemViewModel _selectedRoute;
        /// <summary>
        /// The route the rider tapped in the list. It becomes SelectedRoute only once a direction
        /// is known, directly or through the direction dialog.
        /// </summary>
        private RouteInfoItemViewModel _temporarySelectedRoute;
        private DirectionInfoItemViewModel _selectedDirection;
        /// <summary>
        /// The stop whose arrivals and schedule are shown for the selected direction. Stop.Empty
        /// counts as no stop wherever it is checked.
        /// </summary>
        private Stop _autoArrivalStop;
        /// <summary>
        /// Read by RefreshStopSchedule, which does nothing while this is null.
        /// </summary>
        private FullRouteInfo _currentRouteInfo;
        private readonly ObservableRangeCollection<TripStepItemViewModel> _tripSteps = new ObservableRangeCollection<TripStepItemViewModel>();
        private TripRequestItemViewModel _tripRequest;
        private string _currentChooseName;
        private bool _isRouteInformationVisible;
        private bool _isDirectionsModeOn;
        private bool _isScheduleExpanded;
        private bool _isBottomPanelVisible;
        private bool _showSelectDirectionsDialog;
        private Coordinates _currentChooseCoordinates;
        private JourneyItemViewModel _selectedJourney;
        private StopSchedulePanelViewModel _stopSchedulePanel;
        private Coordinates _currentCoordinates;
        private double _currentZoom;
        private ServiceItemsViewModel _serviceItemsViewModel;
        /// <summary>
        /// The centre saved by ReloadRoutes for the next tick of the route refresh timer. Only the
        /// latest value is used, however many moves happened before the tick.
        /// </summary>
        private Coordinates _coordinatesForRefreshRoutes;
        private MvxSubscriptionToken _selectRouteMessageToken;
        private MvxSubscriptionToken _searchRouteMessageToken;
        private MvxSubscriptionToken _showJourneyMessageToken;
        private MvxSubscriptionToken _showStopMessageToken;
        private MvxSubscriptionToken _arrivalsMessageToken;
        private MvxSubscriptionToken _itineraryTrackingToken;
        private MvxSubscriptionToken _busStopTrackingToken;

        private readonly object _refreshNearbyUniqueObject = new object();
        /// <summary>
        /// One-shot flag: only the first non-null user location triggers a nearby refresh from the
        /// property-change handler; later map moves refresh through CurrentCoordinates instead.
        /// </summary>
        private bool _updateRoutesBasedOnUserLocation = true;
        private bool _isTracking;


        /// <summary>
        /// Builds every command and timer and subscribes to page messages here, so they exist
        /// before Start or Activate run. The arrivals subscription is made later, in Activate, so
        /// that it can be dropped in Deactivate.
        /// </summary>
        public HomeViewModel(ISytaRioApiService apiService, ILatestViewedDataService latestViewedDataService, ISettingsService<AppSettings> settingsService, IRoutingService routingService, NearbyArrivalsService nearbyArrivalsService, ITrackingService trackingService)
        {
            _trackingService = trackingService;
            _settingsService = settingsService;
            _apiService = apiService;
            _latestViewedDataService = latestViewedDataService;
            _routingService = routingService;
            _nearbyArrivalsService = nearbyArrivalsService;

            // Commands
            OpenSettingsPageCommand = new MvxCommand(() => ShowViewModel<SettingsViewModel>());
            OpenAboutPageCommand = new MvxCommand(() => ShowViewModel<AboutViewModel>());
            OpenSearchPageCommand = new MvxCommand<string>(OnOpenSearchCommandExecute);
            OpenNextTransportPageCommand = new MvxCommand(OnOpenNextTransportPageCommandExecute);
            OpenRecentStopsPageCommand = new MvxCommand(OnOpenRecentStopsPageCommandExecute);
            OpenTutorialPageCommand = new MvxCommand(OnOpenTutorialPageCommandExecute);
            OpenAdditionalPageCommand = new MvxCommand(OnOpenAdditionalPageCommandExecute);
            // Route infopanel
            _closeRouteCommand = new MvxCommand(OnCloseRouteCommandExecute);
            // The lambda awaits the task, so command execution returns before the direction is
            // loaded. ShowDirectionCommandCanExecute blocks a second run while the ShowDirection
            // job is active.
            _showDirectionCommand = new MvxCommand<DirectionInfoItemViewModel>(async (p) => await OnShowDirectionCommandExecute(p), ShowDirectionCommandCanExecute);
            _showJourneyOnMapCommand = new MvxCommand<JourneyItemViewModel>(OnShowJourneyOnMapCommandExecute, CanShowJourneyOnMapCommandExecute);
            _scheduleCommand = new MvxCommand(OnScheduleCommandExecute);
            _openScheduleCommand = new MvxCommand(OnOpenScheduleCommandExecute);
            _showAlertsSelectedRouteCommand = new MvxCommand(OnShowAlertsSelectedRouteCommandExecute);
            _openJourneyDetailsCommand = new MvxCommand<JourneyItemViewModel>(OnOpenJourneyDetailsCommandExecute);

            _toggleDirectionsMode = new MvxCommand(OnToggleDirectionsModeExecute);
            _showMyLocation = new MvxCommand(OnShowMyLocationExecute);
            _expandCollapseBottomPanel = new MvxCommand(OnExpandCollapseBottomPanelExecute);

            // Route taps from the list never carry a preferred direction, so routes with more than
            // one direction open the direction dialog.
            RouteSelectedCommand = new MvxCommand<RouteInfoItemViewModel>(r => OnRouteSelectedCommandExecuted(r));
            ShowStopDirectionPickerCommand = new MvxAsyncCommand<string>(OnShowStopDirectionPickerCommandExecute);
            // Journey details panel
            TripStepItemSelectedCommand = new MvxCommand<TripStepItemViewModel>(OnTripStepItemSelectedCommandExecute);
            CloseJourneyDetailsCommand = new MvxAsyncCommand(OnCloseJourneyDetailsCommandExecute);
            CloseTripResultsCommand = new MvxCommand(() => TripRequest.TripResultsVisible = false);
            // Tracking
            TrackItineraryCommand = new MvxAsyncCommand(OnTrackItineraryCommandExecute, () => SelectedJourney != null && CanStartTracking);
            TrackBusStopCommand = new MvxCommand(OnTrackBusStopCommandExecute, () => AutoArrivalStop != null && AutoArrivalStop != Stop.Empty && SelectedRoute != null && SelectedDirection != null && CanStartTracking);
            ShowTrackItineraryInfoCommand = new MvxAsyncCommand(() => DialogService.Show(_trackingService.Itinerary.ItineraryDetails, AppStrings.TrackingInProgress));
            ShowTrackBusStopInfoCommand = new MvxAsyncCommand(() => DialogService.Show(_trackingService.BusStop.TrackingStop?.StopDetails?.DisplayNameWithStopCode, AppStrings.TrackingInProgress));
            // The expression names the property to raise, so each message refreshes only its own
            // flag, plus both command states.
            _itineraryTrackingToken = MessengerService.SubscribeOnMainThread<ItineraryTrackingUpdatedMessage>(_ => OnTrackingUpdated(() => IsTrackItineraryOn));
            _busStopTrackingToken = MessengerService.SubscribeOnMainThread<BusStopTrackingUpdatedMessage>(_ => OnTrackingUpdated(() => IsTrackBusStopOn));

            // Each timer is resolved separately, so each call is expected to give its own instance
            // with its own timeout and handler.
            _timerService = Mvx.IoCProvider.Resolve<ITimerService>();
            _timerService.Timeout = Settings.BusUpdateTimeout;
            _timerService.Tick += TimerServiceTick;

            _refreshRoutesTimerService = Mvx.IoCProvider.Resolve<ITimerService>();
            _refreshRoutesTimerService.Timeout = Settings.RefreshRouteTimeout;
            _refreshRoutesTimerService.Tick += (sender, e) => RefreshRoutesTimerServiceTick();

            _stopScheduleTimerService = Mvx.IoCProvider.Resolve<ITimerService>();
            _stopScheduleTimerService.Timeout = Settings.StopScheduleRefreshTimeout;
            _stopScheduleTimerService.Tick += (s, e) => RefreshStopSchedule();

            // External page results
            _selectRouteMessageToken = MessengerService.SubscribeOnMainThread<SelectRouteMessage>(OnSelectRouteMessage);
            _searchRouteMessageToken = MessengerService.SubscribeOnMainThread<SearchRouteMessage>(async (m) => await OnSearchRouteMessage(m));
            _showJourneyMessageToken = MessengerService.SubscribeOnMainThread<ExpandSchedulePanelMessage>(OnShowJourneyMessage);
            // Unlike the other page results, this one is not marshalled to the main thread, so
            // OnShowStopMessage may run on the publisher's thread.
            _showStopMessageToken = MessengerService.Subscribe<ShowStopMessage>(async (m) => await OnShowStopMessage(m));

            _serviceItemsViewModel = new ServiceItemsViewModel(apiService, settingsService, MessengerService);
            // StartTime starts as null, the same value ShowTripTimePicker sets when the rider does
            // not choose "leave at". FromToChosen lets the planner report back whether a point
            // picked on the map was used.
            TripRequest = new TripRequestItemViewModel(_apiService, _routingService, DialogService, MessengerService, _settingsService) { StartTime = null };
            TripRequest.FromToChosen = OnFromToChosen;
            // Following starts on, so the first user location fix also moves the camera (see
            // UserLocation).
            IsTrackingUserLocation = true;
        }

        /// <summary>
        /// Called by the schedule timer and once from Activate on a worker thread. It reloads
        /// today's arrivals for the current stop and direction and rebuilds the schedule table from
        /// them.
        /// </summary>
        private async Task RefreshStopSchedule()
        {
            // The shared selection is copied to locals first, so a selection change during the
            // await cannot mix one route with another direction.
            var fullRouteInfo = _currentRouteInfo;

            var direction = SelectedDirection;
            var route = SelectedRoute;

            if (route != null && direction != null && fullRouteInfo != null && AutoArrivalStop != null && AutoArrivalStop != Stop.Empty)
            {
                bool realtimeOnly = false;
                // For this one organisation id, only realtime arrivals are asked for; every other
                // route gets the full schedule.
                if (route.OrganizationId == "DcCi")
                {
                    realtimeOnly = true;
                }

                // The request uses the local date, not a full timestamp, so the server is asked
                // for the whole current day.
                var upcomingArrivals = await ApiHelpers.ProcessApiRequest(() =>
                                _apiService.GetStopSchedule(AutoArrivalStop.StopId, route.Id, direction.Cardinal,
                                                           DateTime.Now.Date, realtimeOnly), true);

                // The arrivals are stored on the direction captured before the await.
                // UpdateArrivals derives UpcomingArrivals from them, and
                // PrepareDataForStopSchedule reads those through SelectedDirection.
                direction.Arrivals = upcomingArrivals;
                direction.UpdateArrivals();

                
                PrepareDataForStopSchedule(AutoArrivalStop.StopId, route.Id, direction.Cardinal);
                
            }
        }

        public MvxCommand OpenSettingsPageCommand { get; set; }

        public MvxCommand OpenAboutPageCommand { get; set; }

        public MvxCommand OpenTutorialPageCommand { get; set; }

        public MvxCommand OpenAdditionalPageCommand { get; set; }

        public MvxCommand<string> OpenSearchPageCommand { get; set; }

        public MvxCommand OpenNextTransportPageCommand { get; set; }

        public MvxCommand OpenRecentStopsPageCommand { get; set; }

        public MvxCommand<RouteInfoItemViewModel> RouteSelectedCommand { get; set; }

        public MvxCommand ExpandCollapseBottomPanel { get { return _expandCollapseBottomPanel; } }

        public MvxCommand ShowMyLocation { get { return _showMyLocation; } }

        public MvxCommand ToggleDirectionsMode { get { return _toggleDirectionsMode; } }

        public MvxCommand CloseRouteCommand { get { return _closeRouteCommand; } }

        public MvxCommand<DirectionInfoItemViewModel> ShowDirectionCommand { get { return _showDirectionCommand; } }

        public MvxCommand LoadStartPositionAdressName { get { return _loadStartPositionAdressName; } }

        public MvxCommand LoadEndPositionAdressName { get { return _loadEndPositionAdressName; } }

        public MvxCommand<JourneyItemViewModel> ShowJourneyOnMapCommand { get { return _showJourneyOnMapCommand; } }

        public MvxCommand<JourneyItemViewModel> OpenJourneyDetailsCommand { get { return _openJourneyDetailsCommand; } }

        public MvxCommand ScheduleCommand { get { return _scheduleCommand; } }

        public MvxCommand OpenScheduleCommand { get { return _openScheduleCommand; } }

        public MvxCommand ShowAlertsSelectedRouteCommand { get { return _showAlertsSelectedRouteCommand; } }

        public MvxAsyncCommand<string> ShowStopDirectionPickerCommand { get; }

        public MvxCommand<TripStepItemViewModel> TripStepItemSelectedCommand { get; }

        public MvxAsyncCommand CloseJourneyDetailsCommand { get; }

        /// <summary>
        /// Dragging the panel closed closes the journey details as the close button does.
        /// </summary>
        public MvxAsyncCommand CloseJourneyDetailsByPanelCommand => CloseJourneyDetailsCommand;

        public MvxCommand CloseTripResultsCommand { get; }

        public MvxAsyncCommand TrackItineraryCommand { get; }

        public MvxCommand TrackBusStopCommand { get; }

        public MvxAsyncCommand ShowTrackItineraryInfoCommand { get; }

        public MvxAsyncCommand ShowTrackBusStopInfoCommand { get; }


        public List<RouteInfoItemViewModel> CurrentRoutes
        {
            get { return _currentRoutes; }
            // The third argument runs after a real change, so views bound to IsNearbyRoutesEmpty
            // update whenever the list is replaced.
            set { SetProperty(ref _currentRoutes, value, () => RaisePropertyChanged(() => IsNearbyRoutesEmpty)); }
        }

        /// <summary>
        /// Only a loaded list without routes counts; before the first load nothing is known.
        /// </summary>
        public bool IsNearbyRoutesEmpty => CurrentRoutes != null && CurrentRoutes.Count == 0;

        public ObservableRangeCollection<TripStepItemViewModel> TripSteps { get { return _tripSteps; } }

        public ISettingsService<AppSettings> SettingsService
        {
            get { return _settingsService; }
        }

        public RouteInfoItemViewModel SelectedRoute
        {
            get { return _selectedRoute; }
            set
            {
                SetProperty(ref _selectedRoute, value);
            }
        }

        public RouteInfoItemViewModel TemporarySelectedRoute
        {
            get { return _temporarySelectedRoute; }
            set
            {
                SetProperty(ref _temporarySelectedRoute, value);
            }
        }

        public DirectionInfoItemViewModel SelectedDirection
        {
            get { return _selectedDirection; }
            set
            {
                SetProperty(ref _selectedDirection, value);
            }
        }

        public Stop AutoArrivalStop
        {
            get { return _autoArrivalStop; }
            set
            {
                SetProperty(ref _autoArrivalStop, value);
            }
        }

        public TripRequestItemViewModel TripRequest
        {
            get
            {
                return _tripRequest;
            }
            set
            {
                SetProperty(ref _tripRequest, value);
            }
        }

        /// <summary>
        /// True while a scope for the "ShowRoute" job is open. Nothing raises a change for it here,
        /// so bindings see it only when read.
        /// </summary>
        public bool IsRouteInfoLoading { get { return JobsScope.IsJobActive("ShowRoute"); } }

        public string CurrentChooseName
        {
            get { return _currentChooseName; }
            set
            {
                SetProperty(ref _currentChooseName, value);
            }
        }

        public bool IsRouteInformationVisible
        {
            get { return _isRouteInformationVisible; }
            set
            {
                SetProperty(ref _isRouteInformationVisible, value);
            }
        }

        public bool IsBottomPanelVisible
        {
            get { return _isBottomPanelVisible; }
            set
            {
                SetProperty(ref _isBottomPanelVisible, value);
            }
        }

        public bool IsDirectionsModeOn
        {
            get { return _isDirectionsModeOn; }
            set
            {
                SetProperty(ref _isDirectionsModeOn, value);
            }
        }

        public bool IsScheduleExpanded
        {
            get { return _isScheduleExpanded; }
            set
            {
                SetProperty(ref _isScheduleExpanded, value);
            }
        }

        public Coordinates CurrentChooseCoordinates
        {
            get { return _currentChooseCoordinates; }
            set
            {
                SetProperty(ref _currentChooseCoordinates, value);
                // The coordinates are shown at once with five decimals, for example 52.1234567
                // becomes "52.12346". The address lookup may replace them later.
                CurrentChooseName = string.Format("{0:0.00000} {1:0.00000}", _currentChooseCoordinates.Latitude, _currentChooseCoordinates.Longitude);
                // The lookup runs on the thread pool, so the setter returns at once. An empty or
                // null address keeps the coordinate text, and a newer choice made before an older
                // lookup ends can be overwritten by the older result.
                Task.Run(async () =>
                {
                    var name = await ApiHelpers.ProcessApiRequest(() => _apiService.GetAddress(_currentChooseCoordinates.Latitude, _currentChooseCoordinates.Longitude), false);
                    if (!string.IsNullOrEmpty(name))
                        CurrentChooseName = name;
                });
            }
        }

        public Coordinates UserLocation
        {
            get
            {
                return AppStateService.AppState.UserLocation;
            }
            set
            {
                // The camera moves before the value is stored, and only while following is on.
                // Passing false keeps following on, so later fixes keep moving the map.
                if (value != null && IsTrackingUserLocation)
                {
                    // Take advantage of HVM-context-triggered event.
                    MoveMapTo(value, disableUserLocationFollow:false, reason:"UserLocation.set");
                }
                // The value lives in the shared app state, not in this class. SetProperty returns
                // true only when the value actually changed, so an unchanged fix raises nothing
                // further.
                if (SetProperty(ref AppStateService.AppState.UserLocation, value))
                {
                    // The trip search button is re-checked, so its enabled state follows the new
                    // location.
                    TripRequest.FindItineraryCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public JourneyItemViewModel SelectedJourney
        {
            get { return _selectedJourney; }
            set
            {
                SetProperty(ref _selectedJourney, value);
            }
        }

        public StopSchedulePanelViewModel StopSchedulePanel
        {
            get { return _stopSchedulePanel; }
            set
            {
                SetProperty(ref _stopSchedulePanel, value);
            }
        }

        public Coordinates CurrentCoordinates
        {
            get { return _currentCoordinates; }
            set
            {
                SetProperty(ref _currentCoordinates, value);
            }
        }

        public double CurrentZoom
        {
            get { return _currentZoom; }
            set
            {
                SetProperty(ref _currentZoom, value);
            }
        }

        public bool IsStopLoading => JobsScope.IsJobActive(Jobs.ShowStop);

        /// <summary>
        /// Set when a long press switched directions mode on, so that it goes off again if the
        /// rider picks neither end for the pressed point.
        /// </summary>
        public bool ToggleDirectionsModeIfCanceled { get; set; }

        public bool IsTrackItineraryOn => _trackingService.Itinerary.IsTrackingOn;

        public bool IsTrackBusStopOn => _trackingService.BusStop.IsTrackingOn;

        public bool IsTrackItineraryVisible => _trackingService.IsTrackingModeAvailable;

        public bool IsTrackBusStopVisible => _trackingService.IsTrackingModeAvailable;

        /// <summary>
        /// One thing is tracked at a time, and only where tracking mode is offered.
        /// </summary>
        private bool CanStartTracking => _trackingService.IsTrackingModeAvailable && !IsTrackItineraryOn && !IsTrackBusStopOn;

        public bool IsLoadDirection
        {
            get { return JobsScope.IsJobActive("ShowDirection"); }
        }

        public bool ShowSelectDirectionsDialog
        {
            get { return _showSelectDirectionsDialog; }
            set
            {
                SetProperty(ref _showSelectDirectionsDialog, value);
            }
        }

        public bool IsTrackingUserLocation
        {
            get
            {
                return _isTracking;
            }
            set
            {
                if (_isTracking != value)
                {
                    _isTracking = value;
                    Logger.LogDebug("Tracking {0}", value);
                }
            }
        }

        #region Main page

        private void OnOpenSearchCommandExecute(string query)
        {
            ShowViewModel<SearchViewModel>(query);
        }

        private void OnOpenRecentStopsPageCommandExecute()
        {
            ShowViewModel<RecentStopsViewModel>();
        }

        #endregion Main page

        /// <summary>
        /// With CallerMemberName, an omitted reason becomes the caller's name, for example
        /// "OnSearchRouteMessage", which helps tell camera moves apart. The zoom always goes back
        /// to DefaultMapZoom.
        /// </summary>
        private void MoveMapTo(Coordinates value, bool disableUserLocationFollow=false, [CallerMemberName] string reason = null)
        {
            MessengerService.Publish(new MoveCameraMessage(this) { Center = value, Zoom = DefaultMapZoom, Reason = reason, DisableUserLocationFollow = disableUserLocationFollow });
        }

        /// <summary>
        /// Settings are loaded before the handler is attached, so LastMapView is available when the
        /// map asks for it in OnMapReady.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _settingsService.Load();
			// Attached once here, never detached; map persistence, route reloads and tracking
			// command states all depend on this handler.
			PropertyChanged += HomeViewModel_PropertyChanged;
            _stopScheduleTimerService.Start();
        }

		void HomeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
            // Each zoom or centre change overwrites both the app state's current view and the
            // persisted last view; Deactivate saves the settings to keep it.
            if (e.PropertyName == "CurrentZoom" || e.PropertyName == "CurrentCoordinates")
            {
                AppStateService.AppState.CurrentMapView = SettingsService.Settings.LastMapView = new MapViewSettings(CurrentCoordinates, CurrentZoom);
            }
            if (e.PropertyName == "CurrentCoordinates")
            {
                // Every centre change just stores the centre and starts the timer; the nearby
                // request itself waits for the tick.
                ReloadRoutes(CurrentCoordinates);
            }
            // The first location fix loads routes around the rider even if the map has not moved.
            // The flag is cleared first so later fixes do not repeat it. The returned task is not
            // awaited.
            if (e.PropertyName == "UserLocation" && UserLocation != null && _updateRoutesBasedOnUserLocation)
            {
                _updateRoutesBasedOnUserLocation = false;
                RefreshNearbyRoutes(UserLocation);
            }
            // What can be tracked follows the stop and the journey shown.
            if (e.PropertyName is nameof(AutoArrivalStop) or nameof(SelectedJourney))
            {
                TrackBusStopCommand.RaiseCanExecuteChanged();
                TrackItineraryCommand.RaiseCanExecuteChanged();
            }
		}

        /// <summary>
        /// Calling this several times before a tick only replaces the stored coordinates; the tick
        /// handler uses the latest value.
        /// </summary>
        private void ReloadRoutes(Coordinates coordinates)
        {
            _coordinatesForRefreshRoutes = coordinates;
            Logger.LogDebug("RoutesTimerService start, coordinates {0},{1}", coordinates.Latitude, coordinates.Longitude);
            _refreshRoutesTimerService.Start();
        }

        /// <summary>
        /// Called by the view once the map can take camera commands. The camera returns to the last
        /// saved view, or to the branded default location at the default zoom when none was saved.
        /// </summary>
        public void OnMapReady()
        {
            var mapViewSettings = SettingsService.Settings.LastMapView;

            if (mapViewSettings == null)
            {
                mapViewSettings = new MapViewSettings(Branding.DefaultLocation, DefaultMapZoom);
            }
            MessengerService.Publish(new MoveCameraMessage(this) { Center = new Coordinates() { Latitude = mapViewSettings.Latitude, Longitude = mapViewSettings.Longitude }, Zoom = mapViewSettings.Zoom, Reason = "OnMapReady" });
            _serviceItemsViewModel.LoadServiceItems();

            // The URL scheme is handled after the camera and service items, so a planned trip from
            // a link is drawn over the restored map.
            HandleUrlScheme();
        }

        private void HandleUrlScheme()
        {
            var urlScheme = Mvx.IoCProvider.Resolve<IUrlSchemeService>();

            // Nothing to do when the app was not opened through a link.
            if (urlScheme.UrlScheme == null) return;

            var scheme = urlScheme.UrlScheme;

            // Trips are planned only in directions mode, so it is switched on first; this also
            // closes any open route panel.
            if (!IsDirectionsModeOn) OnToggleDirectionsModeExecute();

            // A missing latitude or longitude becomes 0 through GetValueOrDefault.
            var endLocationCoordinates = new Coordinates
                {
                    Latitude = scheme.EndLocation.Lat.GetValueOrDefault(),
                    Longitude = scheme.EndLocation.Lng.GetValueOrDefault()
                };
            var endLocationAddress = scheme.EndLocation.Address;
            TripRequest.SetToTripRequest(endLocationCoordinates, endLocationAddress);

            if (scheme.StartLocation != null)
            {
                var startLocationCoordinates = new Coordinates
                {
                    Latitude = scheme.StartLocation.Lat.GetValueOrDefault(),
                    Longitude = scheme.StartLocation.Lng.GetValueOrDefault()
                };
                var startLocationAddress = scheme.StartLocation.Address;
                TripRequest.SetFromTripRequest(startLocationCoordinates, startLocationAddress);
            }

            // The search runs only when the planner accepts the request, for example when a start
            // is known from the link or from the user location.
            if (TripRequest.FindItineraryCommand.CanExecute())
                TripRequest.FindItineraryCommand.Execute();
            
            // Cleared after handling, so the same link is not replayed on a later OnMapReady.
            urlScheme.ClearUrlScheme();
        }

        private void OnShowJourneyMessage(ExpandSchedulePanelMessage obj)
        {
           IsScheduleExpanded = true;
        }

        #region Additional panel methods

        private void OnOpenAdditionalPageCommandExecute()
        {
            // Passes the total number of directions over all nearby routes as text, for example
            // two routes with 2 and 1 directions give "3". When nothing has loaded yet, the
            // null-conditional chain passes null instead.
            ShowViewModel<AdditionalViewModel>(CurrentRoutes?.Sum(r => r.Directions.Count).ToString());
        }

        private void OnOpenTutorialPageCommandExecute()
        {
            ShowViewModel<TutorialViewModel>();
        }

        #endregion Additional panel methods

        #region Next transport methods

        private void OnOpenNextTransportPageCommandExecute()
        {
            // Clearing the shared stop makes the next transport page open without a preset stop;
            // the overload below sets one instead.
            AppStateService.AppState.SelectedStop = null;
            ShowViewModel<NextTransportViewModel>();
        }

        private void OnOpenNextTransportPageCommandForSpecificStop(Stop stop)
        {
            AppStateService.AppState.SelectedStop = stop;
            ShowViewModel<NextTransportViewModel>();
        }

        #endregion Next transport methods

        private void OnExpandCollapseBottomPanelExecute()
        {
            IsScheduleExpanded = !IsScheduleExpanded;
        }

        private void OnShowMyLocationExecute()
        {
            MessengerService.Publish(new MoveCameraMessage(this) { Center = UserLocation, Zoom = DefaultMapZoom, Reason = "OnShowMyLocation" });
            IsTrackingUserLocation = true;
        }

        /// <summary>
        /// Switching on closes the route panel so the trip planner owns the bottom panel. Switching
        /// off clears journeys and both trip ends and publishes an empty itinerary so the map drops
        /// it.
        /// </summary>
        private void OnToggleDirectionsModeExecute()
        {
            IsDirectionsModeOn = !IsDirectionsModeOn;
            if (IsDirectionsModeOn)
            {
                IsBottomPanelVisible = true;
                // Also stops the bus timer and clears route drawings from the map.
                OnCloseRouteCommandExecute();
                TripRequest.TripResultsVisible = false;
                TripRequest.TripDetailsVisible = false;
            }
            else
            {
                TripRequest.TripResultsVisible = false;
                TripRequest.TripDetailsVisible = false;
                TripRequest.Journeys.Clear();
                TripRequest.ClearFromTo.Execute("from");
                TripRequest.ClearFromTo.Execute("to");
                TripRequest.ClearFromTo.Execute();
                // A null itinerary tells the map to remove the drawn trip.
                MessengerService.Publish(new DisplayItineraryMessage(this, null));
                IsBottomPanelVisible = false;
            }
        }

        private void OnSelectRouteMessage(SelectRouteMessage msg)
        {
            OnRouteSelectedCommandExecuted(msg.Route, msg.PreferredDirection);
        }

        /// <summary>
        /// Highlights the list item whose Id matches the tapped route. Matching is by Id, not
        /// reference, because the list may have been rebuilt since the tap.
        /// </summary>
        private void UpdateRouteListSelection()
        {
            var routes = _currentRoutes;

            var selRoute = this.TemporarySelectedRoute;
            // When either the list or the tapped route is null, existing highlight flags are left
            // unchanged.
            if (routes != null && selRoute != null)
            {
                foreach (var routeInList in routes)
                {
                    routeInList.IsItemSelected = routeInList.Id == selRoute.Id;
                }
            }
        }

        /// <summary>
        /// A route with more than one direction and no preferred direction opens the direction
        /// dialog and leaves the selection as it is. Otherwise the route becomes selected and the
        /// preferred direction, or the only or first one, is shown. A null route or one without
        /// directions only updates TemporarySelectedRoute.
        /// </summary>
        private void OnRouteSelectedCommandExecuted(RouteInfoItemViewModel route, DirectionInfoItemViewModel preferredDirection = null)
        {
            TemporarySelectedRoute = route;

            if (TemporarySelectedRoute != null && TemporarySelectedRoute.Directions != null && TemporarySelectedRoute.Directions.Count > 0)
            {
                // For example, two directions and no preference open the dialog; two directions
                // plus a preference, or a single direction, go straight to showing it.
                if (TemporarySelectedRoute.Directions.Count > 1 && preferredDirection == null)
                {
                    //Select direction
                    ShowSelectDirectionsDialog = true;
                }
                else
                {
                    ShowSelectDirectionsDialog = false;
                    // tell other models to show also
                    SelectedRoute = TemporarySelectedRoute;
                    UpdateRouteListSelection();
                    var direction = preferredDirection ?? TemporarySelectedRoute.Directions[0];
                    // If this direction is already the selected one, or another direction is still
                    // loading, CanExecute is false and nothing happens.
                    if (ShowDirectionCommand.CanExecute(direction))
						ShowDirectionCommand.Execute(direction);
                }
            }
        }

        /// <summary>
        /// Stopping the timer inside the tick makes it fire once per ReloadRoutes start.
        /// SafeExecute wraps the async work so a failed refresh does not escape the timer callback.
        /// </summary>
        private void RefreshRoutesTimerServiceTick()
        {
            ALVETRA.Xamarin.Core.Helpers.ActionHelper.SafeExecute(async () =>
                {
                    Logger.LogDebug("RoutesTimerService Stop, coordinates {0},{1}", _coordinatesForRefreshRoutes.Latitude, _coordinatesForRefreshRoutes.Longitude);
                    _refreshRoutesTimerService.Stop();

                    await RefreshNearbyRoutes(_coordinatesForRefreshRoutes);
                }, methodName: "RefreshRoutesTimerServiceTick");
        }

        /// <summary>
        /// Loads the stops in a fixed radius around the location, converts them to route items with
        /// arrivals, then merges on the main thread. A full update replaces the list; a partial
        /// update keeps the existing route objects and only renews their arrivals, so the selection
        /// and highlight stay attached.
        /// </summary>
        private async Task RefreshNearbyRoutes(Coordinates location, bool partialUpdate = false)
        {
            var nearbyRoutes = await NearbyArrivalsService.ConvertArrivals(await ApiHelpers.ProcessApiRequest(() => _apiService.GetStopsInArea(location.Latitude, location.Longitude, 0.3107)));
            var openedRoute = SelectedRoute;
            // ^^ that might be too many routes for mobile, may need to filter down
            InvokeOnMainThread(() =>
                {
                    // The UpdateRoutes job stays active during the merge; OnArrivalsUpdated checks
                    // for it and skips its own refresh while a merge runs.
                    using (new TracedJobsScope(Jobs.UpdateRoutes))
                    {
                        var currentRoutes = CurrentRoutes;
                        // The first load is always taken as is, even if it is null or empty.
                        if (currentRoutes == null)
                        {
                           CurrentRoutes = nearbyRoutes; // at first
                        }
                        else   // after first;
                        if (nearbyRoutes != null && nearbyRoutes.Any()) // If we find nearby routes 
                        {
                            // Example: current [A, B] and nearby [A] give A the new arrivals and B
                            // an empty arrival list, while both stay in the list.
                            if (partialUpdate) // We upate routes with arrivals
                            {
                                foreach (var route in currentRoutes)
                                {
                                    var routeArrivals = nearbyRoutes.FirstOrDefault(r => r.Id == route.Id);
                                    if (routeArrivals != null)
                                    {
                                        route.Arrivals = routeArrivals.Arrivals; // We update
                                    }
                                    else
                                    {
                                        // Routes missing from the new result keep their place but
                                        // lose their arrivals, so stale times are not shown.
                                        route.Arrivals = new List<Arrival>(); 
                                    }
                                }
                            }
                            else   // User panned the map or something and we need to recompute routes
                            {
                                CurrentRoutes = nearbyRoutes;
                            }
                        }
                        else   // If we don't find nearby routes 
                        {
                            // With no routes found, a partial update empties every route's
                            // arrivals, and a full update replaces the list with the empty or null
                            // result.
                            if (partialUpdate)
                            {
                                foreach (var route in currentRoutes)
                                {
                                    route.Arrivals = new List<Arrival>();
                                }
                            }
                            else
                            {
                                CurrentRoutes = nearbyRoutes;
                            }

                            Logger.LogDebug("2 routes not found and CurrentRoutes is now: ");
                        }

                        // The highlight is applied again because a full update brings new item
                        // objects, which start unselected.
                        UpdateRouteListSelection();
                        // The tab bars' nearby arrivals badge: the directions nearby, as the menu
                        // page is opened with.
                        MessengerService.Publish(new RoutesNearbyUpdatedMessage(this) { RoutesCount = CurrentRoutes?.Sum(r => r.Directions.Count) ?? 0 });
                    }
                });
        }

        /// <summary>
        /// Handles the arrivals service's update message. It renews arrivals on the current list
        /// for the map centre, then shows the selected direction again from the renewed items so
        /// the panel reflects the new times. It is async void, so exceptions outside SafeExecute
        /// are not returned to the caller.
        /// </summary>
        private async void OnArrivalsUpdated(NearbyArrivalsService.NearbyArrivalsUpdatedMessage obj)
        {
            // Don't replace the routes while we're updating due to pan
            if (!JobsScope.IsJobActive("UpdateRoutes"))
            {
                // Awaited, so the route is re-selected with the renewed arrivals.
                await ALVETRA.Xamarin.Core.Helpers.ActionHelper.SafeExecute(() => RefreshNearbyRoutes(CurrentCoordinates, true), methodName: nameof(OnArrivalsUpdated));

                // Only a route and direction both still selected after the awaited refresh are
                // re-shown.
                if (SelectedRoute != null && SelectedDirection != null) // If a selected route comes in
                {
                    // Looked up by Id because the refresh may have brought new item objects.
                    RouteInfoItemViewModel routeItem = CurrentRoutes?.FirstOrDefault(r => r.Id == SelectedRoute.Id);

                    if (routeItem != null) // And we find the corresponding route
                    {
                        // The direction may have changed during the refresh, so it is looked up
                        // again by the currently selected Id.
                        DirectionInfoItemViewModel directionItem = routeItem.Directions.FirstOrDefault(d => d.Id == SelectedDirection.Id);
                        // Note that we may have switched directions after arrival was published
                        if (directionItem != null) // If we find the direction
                        {
                            OnSelectRouteMessage(new SelectRouteMessage(this, directionItem));
                        }
                    }
                }
            }
        }

        #region Route panel methods

        /// <summary>
        /// Close route info panel
        /// </summary>
        private void OnCloseRouteCommandExecute()
        {
            // Stopping first means no vehicle poll republishes buses after the map is cleared
            // below.
            _timerService.Stop();
			if (CurrentRoutes != null)
			{
				foreach (RouteInfoItemViewModel route in CurrentRoutes)
				{
					route.IsItemSelected = false;
				}
			}
            // Clearing SelectedRoute and SelectedDirection also makes RefreshStopSchedule and the
            // bus poll skip their work until a new selection exists.
            SelectedRoute = null;
            SelectedDirection = null;
            IsRouteInformationVisible = false;
            //Close schedule panel
            IsScheduleExpanded = false;

            ClearMapRoutesAndBuses();
        }

        
        /// <summary>
        /// Shows one direction. It selects it, picks the stop nearest to the rider from its
        /// upcoming arrivals, remembers that stop, draws the route, records history and fills the
        /// schedule. Everything after selecting needs a known user location; without one only the
        /// selection and panel change.
        /// </summary>
        private async Task OnShowDirectionCommandExecute(DirectionInfoItemViewModel direction)
        {
            using (new TracedJobsScope(Jobs.ShowDirection))
            {
                RaisePropertyChanged(() => IsLoadDirection);
				// Only a previous direction left anything on the map to clear.
				if (SelectedDirection != null)
				{
					ClearMapRoutesAndBuses();
				}
				// The bottom panel shows the route information; it is not hidden meanwhile, as
				// the view takes a hidden panel for one the user closed, and closes the route.
				IsRouteInformationVisible = true;
				// The direction shown, and its route, become the selection.
				SelectedRoute = direction.RouteReference;
				SelectedDirection = direction;
            
				// Read once, so all later steps use the same location.
				var userLocation = UserLocation;
                if (userLocation != null)
                {
                    // Arrivals are recomputed before choosing the nearest one, so the stop comes
                    // from current times.
                    direction.UpdateArrivals();
                    Arrival closestArrival = NearestArrivalTime(direction.UpcomingArrivals, userLocation);
                    
					//Get stop details
					if (closestArrival != null) AutoArrivalStop = closestArrival.NextStop;
                    // When no arrival was found above, AutoArrivalStop keeps its earlier value,
                    // and that stop is used here.
                    if (SelectedRoute != null && AutoArrivalStop != null && AutoArrivalStop != Stop.Empty)
                    {
                        //save recently selected stop (FIFO)
                        AddStopToRecentStops(_settingsService, new StopDetails(AutoArrivalStop, SelectedRoute.Id, direction.Id, direction.Cardinal));

                        // This call is not wrapped in ProcessApiRequest, so a failure propagates
                        // out of the command; the job scope still closes through using.
                        FullRouteInfo routeInfo = await _apiService.FullRouteInfo(SelectedRoute.Id);

                        // Draws the route and starts the vehicle timer (see DisplayRoute).
                        DisplayRoute(routeInfo, direction.Id);
                        UpdateRouteHistory(SelectedRoute.Id);
                        PrepareDataForStopSchedule(AutoArrivalStop.StopId, SelectedRoute.Id, direction.Cardinal);
                        // Not awaited, so the command ends while the stop's direction details may
                        // still be loading under the ShowStop job.
                        UpdateDirectionInformationForStop(AutoArrivalStop.StopId);
                    }
                }
                RaisePropertyChanged(() => IsLoadDirection);
            }
        }

        /// <summary>
        /// Opens a stop in a given route and direction, from another page or the direction picker.
        /// It loads the full route, finds the direction and the stop in it, fetches that stop's
        /// realtime arrivals, and only then replaces the selection and schedule.
        /// </summary>
        private async Task OnShowStopMessage(ShowStopMessage message)
        {
            // Set before the null check, so a null message also clears the shown stop.
            AutoArrivalStop = message.StopDetails;
            StopDetails stop = message.StopDetails;
            if (stop == null)
            {
                Logger.LogDebug("OnShowStop - stop == null");
                return;
            }
            using (new TracedJobsScope(Jobs.ShowStop))
            {
                var stopId = stop.StopId;
                var routeId = stop.RouteId;
                var directionId = stop.RouteDirectionId;
                RaisePropertyChanged(() => IsLoadDirection);
                RaisePropertyChanged(() => IsStopLoading);

                // Not wrapped in ProcessApiRequest, so a failed request throws out of this
                // handler.
                FullRouteInfo routeInfo = await _apiService.FullRouteInfo(routeId);
                // Runs before the new route is selected, so it uses the SelectedRoute that is
                // already set; with none selected, nothing is drawn.
                DisplayRoute(routeInfo, directionId);

                // The bottom panel shows the route information (not hidden meanwhile, as above).
                IsRouteInformationVisible = true;

                // Stops are searched across every variant of the direction; the first one with the
                // requested id is used.
                var direction = routeInfo.Directions.FirstOrDefault(d => d.DirectionId == directionId);
                if (direction != null) // If we find the direction
                {
                    var stops = direction.DirectionVariants.SelectMany(d => d.Stops);
                    var stopDetails = stops.FirstOrDefault(s => s.Stop != null && s.Stop.StopId == stopId);
                    if (stopDetails != null)
                    {
                        RouteInfoItemViewModel routeInfoModel = ApiHelpers.ConvertFullRouteInfo(routeInfo);
                        DirectionInfoItemViewModel directionModel = new DirectionInfoItemViewModel(direction);
                        // Unlike RefreshStopSchedule, this always asks for realtime arrivals only.
                        var upcomingArrivals = await ApiHelpers.ProcessApiRequest(() =>
                            _apiService.GetStopSchedule(stopId, routeId, directionModel.Cardinal,
                                                        DateTime.Now.Date, true));
                        // The stop's arrivals are the direction's, as RefreshStopSchedule keeps them.
                        directionModel.Arrivals = upcomingArrivals;
                        directionModel.UpdateArrivals();

                        // this is same as OnSelectRouteMessage(), but let's wait on server
                        SelectedRoute = routeInfoModel;
                        SelectedDirection = directionModel;
                        // The stop object from the route data replaces the message's stop set at
                        // the top.
                        AutoArrivalStop = stopDetails.Stop;
                        PrepareDataForStopSchedule(stopId, routeId, directionModel.Cardinal);

                        // Shown only when both the direction and the stop were found; otherwise
                        // the earlier selection stays.
                        IsBottomPanelVisible = true;
                    }
                }
                RaisePropertyChanged(() => IsLoadDirection);
                RaisePropertyChanged(() => IsStopLoading);
            }
        }

        #endregion Route panel methods

        #region Schedule panel methods

        /// <summary>
        /// Handles the choice made on the search page. Only one of the three outcomes runs: camera
        /// move, trip end, or stop arrivals.
        /// </summary>
        private async Task OnSearchRouteMessage(SearchRouteMessage message)
        {
            if (message.Item != null)
            {
                // The action picked on the search page: showing on the map moves the camera
                // there; a place used as the trip's start or end goes to the trip planner; seeing
                // arrivals opens them, below.
                if (message.Action == ActionType.ShowOnMap)
                {
                    MoveMapTo(message.Item.Coordinates, disableUserLocationFollow: true);
                    return;
                }
                if (message.Action is ActionType.UseAsTo or ActionType.UseAsFrom)
                {
                    if (!IsDirectionsModeOn)
                        ToggleDirectionsMode.Execute();
                    MessengerService.Publish(new SelectPlaceMessage(this, message.Item, message.Action == ActionType.UseAsFrom));
                    return;
                }
                // The proxy location makes the next transport page work around the searched place
                // rather than the user's position.
                Mvx.IoCProvider.Resolve<ProxyLocationService>().CurrentLocation = message.Item.Coordinates;
                var fromResultItem = message.Item as StopResultItemViewModel;
                await RefreshNearbyRoutes(message.Item.Coordinates);
                // A stop result opens its own arrivals; any other result opens arrivals near the
                // place.
                if (fromResultItem == null) { OnOpenNextTransportPageCommandExecute(); }
                else { OnOpenNextTransportPageCommandForSpecificStop(fromResultItem.Item); }
            }
        }

		/// <summary>
		/// Same flow as the last part of OnSearchRouteMessage: moves the proxy location, refreshes
		/// nearby routes there, then opens arrivals for the stop or for the place.
		/// </summary>
		private async Task OpenStopArrivals(SearchResultItemViewModel searchItem)
		{
			Mvx.IoCProvider.Resolve<ProxyLocationService>().CurrentLocation = searchItem.Coordinates;
			var stopResultItem = searchItem as StopResultItemViewModel;
			await RefreshNearbyRoutes(searchItem.Coordinates);
			if (stopResultItem == null) { OnOpenNextTransportPageCommandExecute(); }
			else { OnOpenNextTransportPageCommandForSpecificStop(stopResultItem.Item); }
		}

        /// <summary>
        /// Save stops in list Recent20Stops:
        /// - insert new position at the begin
        /// - if list.Count == 20 remove last position
        /// - if exist stop - move stop to first position
        /// </summary>
        /// <param name="stop"></param>
        public static void AddStopToRecentStops(ISettingsService<AppSettings> settingsService, StopDetails stop)
        {
            // Creates and stores the list on first use, so the call never sees a null list.
            var list = settingsService.Settings.Recent20Stops ?? (settingsService.Settings.Recent20Stops = new List<StopDetails>());

            // An entry matches only when stop, route and direction all agree; the same stop on
            // another direction is a separate entry.
            var item = list.FirstOrDefault(s => s.StopId == stop.StopId && s.RouteDirectionId == stop.RouteDirectionId && s.RouteId == stop.RouteId);
            // The stored entry is moved to the front, not replaced by the new object. Settings are
            // saved on each call, so the order persists right away.
            if (item != null)
            {
                list.Remove(item);
                list.Insert(0, item);
                settingsService.Save();
            }
            else
            {
                // A loop, not one removal, so a list already over the limit is cut back too.
                // Example with a limit of 3: [A, B, C] plus D gives [D, A, B].
                while (list.Count >= RecentStopsCount)
                {
                    list.RemoveAt(list.Count - 1);
                }
                list.Insert(0, stop);
                settingsService.Save();
            }
        }

        /// <summary>
        /// Draws one direction of a route on the map, but only while a route is selected and route
        /// data is present; otherwise it does nothing and the bus timer is not started.
        /// </summary>
        private void DisplayRoute(FullRouteInfo routeInfo, string directionId)
        {
            if (SelectedRoute != null)
            {
                if (routeInfo != null)
                {
                    SelectedRoute.RouteType = routeInfo.Type;
                    // Looked up by direction id; the route's variants for that direction are sent
                    // for drawing.
                    var direction = routeInfo.Directions.FirstOrDefault(x => x.DirectionId == directionId);

                    MessengerService.Publish(new DisplayRouteMessage(this)
                        {
                            RouteType = routeInfo.Type,
							RouteColor = routeInfo.RouteColor,
                            DirectionVariants = direction.DirectionVariants
                        });
                    // StartForce is used only when the timer is not already running.
                    if (!_timerService.IsEnabled)
                        _timerService.StartForce();
                }
            }
        }

        /// <summary>
        /// Keeps one history record per route: an existing record gets its UTC time renewed,
        /// otherwise one is created.
        /// </summary>
        private void UpdateRouteHistory(string routeId)
        {
            var latestViewedItems = _latestViewedDataService.Get(l => l.RouteId == routeId);
            if (latestViewedItems.Any())
            {
                var item = latestViewedItems.First();
                item.DateUtc = DateTime.UtcNow;
                _latestViewedDataService.Update(item);
            }
            else
            {
                _latestViewedDataService.Create(new LatestViewedEntity { DateUtc = DateTime.UtcNow, RouteId = routeId });
            }
        }

        /// <summary>
        /// Messages without data tell the map to remove the drawn route and the buses.
        /// </summary>
        private void ClearMapRoutesAndBuses()
        {
            MessengerService.Publish(new DisplayRouteMessage(this));
            MessengerService.Publish(new DisplayBusMessage(this));
        }

        /// <summary>
        /// Builds the hourly schedule table from SelectedDirection's upcoming arrivals. The table
        /// is replaced only when those arrivals exist, so a null list leaves the old table.
        /// </summary>
        private void PrepareDataForStopSchedule(string stopId, string routeId, string cardinal)
        {
            // Don't use proxy, since we're using selected direction
            var localTime = DateTime.Now;
            int todayHour = localTime.Hour;

            var direction = SelectedDirection;
            if (direction != null && direction.UpcomingArrivals != null)
            {
                // Each arrival contributes its time at the stop; arrivals without one are dropped
                // in the next step.
                var stops = direction.UpcomingArrivals.Select(a => a.OnStop).ToList();
                // Sorted before grouping, so each row starts with its earliest time. Example:
                // 8:05, 8:40 and 9:10 give rows 8:05 [8:05, 8:40] and 9:10 [9:10]. A row is marked
                // current when any of its times is realtime.
                var groupedTable = stops
                                    .Where(a => a != null)
                                    .OrderBy(a => a.LocalRealtimeTime)
                                    .GroupBy(a => a.LocalRealtimeTime.Hour)
                                    .Select(a => new ScheduleRow
                                        {
                                            Time = a.First().LocalRealtimeTime,
                                            Times = a.Select(aa => new ScheduleArrival
                                            {
                                                Time = aa.LocalRealtimeTime,
                                                Current = aa.IsRealtime
                                            }).ToList(),
                                            Current = a.Any(r => r.IsRealtime)
                                        }).ToList();


                StopSchedulePanel = new StopSchedulePanelViewModel { Table = groupedTable };
            }
        }

        /// <summary>
        /// Finds the stop among the nearby routes' stops. If the stop is not there, the stop
        /// arrivals are fetched and the first route and first direction are selected. Then the
        /// stop, its schedule and the bottom panel are set.
        /// </summary>
        public async Task UpdateDirectionInformationForStop(string stopId)
        {
            using (new TracedJobsScope(Jobs.ShowStop))
            {
                // Collects every stop entry with this stop id across all nearby routes, directions
                // and variants.
                var journeys = _currentRoutes.SelectMany(r => r.Directions.SelectMany(d => d.DirectionVariants.SelectMany(dv => dv.Stops.Where(s => s.Stop != null && s.Stop.StopId == stopId)))).ToList();
                RaisePropertyChanged(() => IsLoadDirection);
                RaisePropertyChanged(() => IsStopLoading);
                // Only a stop outside the nearby routes needs the server.
                if (journeys.Count == 0)
                {
                    var response = await _apiService.GetStopArrivals(stopId); // accounts for all routes an directions

                    // The first route and its first direction are used; other routes at the stop
                    // are ignored.
                    var route = response.Routes.FirstOrDefault();
                    if (route != null)
                    {
                        var direction = route.Directions.FirstOrDefault();
                        if (direction != null)
                        {
                            SelectedRoute = ApiHelpers.ConvertFullRouteInfo(route);
                            SelectedDirection = new DirectionInfoItemViewModel(direction);
                            // Set through the field, so no property change is raised for it.
                            _temporarySelectedRoute = SelectedRoute;
                            journeys = route.Directions.SelectMany(d => d.DirectionVariants.SelectMany(dv => dv.Stops)).ToList();
                        }
                    }
                }

                var stopDetails = journeys.FirstOrDefault(s => s.Stop != null && s.Stop.StopId == stopId);

                // Without a matching stop entry or a selection, the shown stop and schedule stay
                // as they were.
                if (stopDetails != null && SelectedRoute != null && SelectedDirection != null)
                {
                    SelectedRoute.Favorite = true;
                    SelectedRoute.RouteColor = SelectedRoute.RouteColor;
                    AutoArrivalStop = stopDetails.Stop;
                    PrepareDataForStopSchedule(stopId, SelectedRoute.Id, SelectedDirection.Cardinal);
                    IsBottomPanelVisible = true;
                }

                RaisePropertyChanged(() => IsLoadDirection);
                RaisePropertyChanged(() => IsStopLoading);
            }
        }

        #endregion Schedule panel methods

        #region Journey panel Commands

        /// <summary>
        /// The time picked becomes the trip request's start time (leave at) or end time (arrive
        /// at), and the trip is searched again.
        /// </summary>
        public Task ShowTripTimePicker()
        {
            // The callback closes the picker before changing the request, so the search below runs
            // on this screen.
            return ShowViewModel<TripTimeViewModel>(new TripTimeViewModel.TripTimeParameter
            {
                OnCallback = async (sender, argument) =>
                {
                    var picker = (TripTimeViewModel)sender;
                    await NavigationService.Close(sender);
                    TripRequest.TripTimeType = picker.TripTimeType;
                    // Only the chosen kind of time is kept: "leave at" sets StartTime and resets
                    // EndTime, and "arrive at" sets EndTime and clears StartTime.
                    TripRequest.StartTime = picker.TripTimeType == TripTimeType.LeaveAt ? picker.TripDateTime : null;
                    TripRequest.EndTime = picker.TripTimeType == TripTimeType.ArriveAt ? picker.TripDateTime : default;
                    if (TripRequest.FindItineraryCommand.CanExecute())
                        TripRequest.FindItineraryCommand.Execute();
                }
            });
        }

        /// <summary>
        /// Called by the trip request after a point was offered as start or end. If the rider
        /// picked neither and directions mode was switched on just for that point, the mode goes
        /// off again. The flag is reset in every case.
        /// </summary>
        private void OnFromToChosen(bool chosen)
        {
            if (!chosen && ToggleDirectionsModeIfCanceled && IsDirectionsModeOn)
                OnToggleDirectionsModeExecute();
            ToggleDirectionsModeIfCanceled = false;
        }

        /// <summary>
        /// Plans a trip to the fare card store whose info window was tapped, named by the address
        /// its snippet carries.
        /// </summary>
        public void NavigateToFareCardStore(double latitude, double longitude, string snippet)
        {
            // Only the destination is set; the start stays whatever the planner already had.
            if (!IsDirectionsModeOn) OnToggleDirectionsModeExecute();
            TripRequest.SetToTripRequest(new Coordinates { Latitude = latitude, Longitude = longitude }, FareCard.SnippetToAddress(snippet));
            if (TripRequest.FindItineraryCommand.CanExecute())
                TripRequest.FindItineraryCommand.Execute();
        }

        private void OnTripStepItemSelectedCommandExecute(TripStepItemViewModel tripStep)
        {
            // The final destination step has no leg, so the map stays where it is.
            if (tripStep?.Leg?.Position1 != null)
                MoveMapTo(tripStep.Leg.Position1, disableUserLocationFollow: true);
        }

        /// <summary>
        /// While the journey is tracked the rider is asked first; keeping the tracking keeps the
        /// details open.
        /// </summary>
        private async Task OnCloseJourneyDetailsCommandExecute()
        {
            // When the rider chooses to continue tracking, the method returns and nothing below
            // changes.
            if (IsTrackItineraryOn)
            {
                if (!await DialogService.Confirm(AppStrings.TrackingCancelItineraryMessage, AppStrings.TrackingInProgress, AppStrings.Confirm, AppStrings.Continue))
                    return;
                _trackingService.CancelItineraryTracking();
            }

            SelectedJourney = null;
            TripSteps.Clear();
            TripRequest.TripDetailsVisible = false;
            // The result list comes back only when there are journeys to show.
            TripRequest.TripResultsVisible = TripRequest.Journeys.Count > 0;
            MessengerService.Publish(new DisplayItineraryMessage(this, null));
        }

        /// <summary>
        /// Tracks the bus and light-train legs of the opened journey, as the trip screen does.
        /// </summary>
        private async Task OnTrackItineraryCommandExecute()
        {
            // Nothing is fetched unless the rider confirms.
            if (!await DialogService.Confirm(AppStrings.TrackingTrackItineraryMessage, AppStrings.TrackingTrackItinerary, AppStrings.Confirm, AppStrings.Decline))
                return;

            var itinerary = await ApiHelpers.ProcessApiRequest(() => _apiService.GetItinerary(SelectedJourney.ItineraryId));
            // Only legs with a transport type in the trip screen's supported set are tracked; a
            // failed request gives null and tracking does not start.
            var itineraryStops = TripViewModel.GetItineraryStops(itinerary?.Legs?.Where(i => TripViewModel._supportedTransportTypes.Contains(i.TransportType)).ToList());
            // The tracking label shows the planner's start and end texts.
            if (itineraryStops != null)
                _trackingService.StartItineraryTracking(string.Format(AppStrings.TripViewItineraryTrackingDetailsFormat, TripRequest.FromText, TripRequest.ToText), itineraryStops);
        }

        /// <summary>
        /// Tracks the stop shown for the selected route and direction; the stop view leaves this to
        /// its host.
        /// </summary>
        private void OnTrackBusStopCommandExecute()
        {
            // The command's CanExecute makes sure the stop, route and direction are all set before
            // this runs.
            var stop = AutoArrivalStop;
            StartBusStopTracking(_trackingService, stop, new StopDetails(stop, SelectedRoute.Id, SelectedDirection.Id, SelectedDirection.Cardinal));
        }

        /// <summary>
        /// Tracks the stop in the route and direction its details name; the Android home, which
        /// hosts the stop view there, tracks a stop through it too.
        /// </summary>
        public static void StartBusStopTracking(ITrackingService trackingService, Stop stop, StopDetails stopDetails)
        {
            // The stop's Lat and Lon become the tracking location, and its beacon goes along with
            // it.
            trackingService.StartBusStopTracking(new BusStop
            {
                StopId = stop.StopId,
                StopDetails = stopDetails,
                StopLocation = new Coordinates { Latitude = stop.Lat, Longitude = stop.Lon },
                Beacon = stop.Beacon
            });
        }

        /// <summary>
        /// The expression lets RaisePropertyChanged take the property name from the lambda, so one
        /// handler serves both kinds of tracking.
        /// </summary>
        private void OnTrackingUpdated(System.Linq.Expressions.Expression<Func<bool>> trackingOn)
        {
            RaisePropertyChanged(trackingOn);
            TrackItineraryCommand.RaiseCanExecuteChanged();
            TrackBusStopCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The directions through the tapped stop are offered; the one picked is shown at the stop
        /// as a recent stop is.
        /// </summary>
        private async Task OnShowStopDirectionPickerCommandExecute(string stopId)
        {
            // A failed request gives null, and the method then returns without a dialog.
            var stopArrivals = await ApiHelpers.ProcessApiRequest(() => _apiService.GetStopArrivals(stopId));
            // One entry per direction of each route through the stop. The cardinal comes from the
            // direction's first variant and is null when it has none.
            var directions = stopArrivals?.Routes?.SelectMany(r => r.Directions.Select(d => new StopDetails(stopArrivals.Stop, r.RouteId, d.DirectionId, d.DirectionVariants?.FirstOrDefault()?.CardinalDirection) { RouteName = r.RouteName })).ToList();
            if (directions == null || directions.Count == 0) return;

            var picked = await DialogService.Select(AppStrings.DirectionPickerViewTitle, AppStrings.Cancel, null, null, directions.Select(d => $"{d.RouteName} {d.Cardinal}").ToArray());
            // Only a non-negative index opens a direction; the selected entry is shown through the
            // same path as a ShowStopMessage.
            if (picked >= 0)
                await OnShowStopMessage(new ShowStopMessage(this, directions[picked]));
        }

        /// <summary>
        /// Rejects null, the direction already selected (compared by reference), and any request
        /// while a direction is still loading.
        /// </summary>
        private bool ShowDirectionCommandCanExecute(DirectionInfoItemViewModel arg)
        {
            //do not override currently selected
            bool notSelectedDirection = arg != null && SelectedDirection != arg; 
            return !IsLoadDirection && notSelectedDirection;
        }

        /// <summary>
        /// Fetches the full itinerary by id and publishes it for drawing. SafeExecute keeps a
        /// failed request from escaping the command.
        /// </summary>
        private void OnShowJourneyOnMapCommandExecute(JourneyItemViewModel obj)
        {
            ALVETRA.Xamarin.Core.Helpers.ActionHelper.SafeExecute(async () =>
                { 
                    var journey = await _apiService.GetItinerary(obj.ItineraryId);
                    MessengerService.Publish(new DisplayItineraryMessage(this, JourneyItemViewModel.GetObject(journey)));
                }, methodName: "OnShowJourneyOnMapCommandExecute");
        }

        private bool CanShowJourneyOnMapCommandExecute(JourneyItemViewModel arg)
        {
            // do not enable for ThirdPartyApps
            return !(arg is ThirdPartyJourneyItemViewModel);
        }

        #endregion Journey panel Commands

        #region Map panel Commands

        /// <summary>
        /// Third-party journeys start the matching app; only one app type is handled, and other
        /// types do nothing. Other journeys are drawn on the map, become the selected journey and
        /// fill the step list.
        /// </summary>
        private void OnOpenJourneyDetailsCommandExecute(JourneyItemViewModel journey)
        {
            if (journey != null)
            {
                // special case for third-party launch
                var thirdPartyJourney = journey as ThirdPartyJourneyItemViewModel;
                if (thirdPartyJourney != null)
                {
                    switch (thirdPartyJourney.AppType)
                    {
                        case ThirdPartyApp.LandmarkDirections:
                            var urlService = Mvx.IoCProvider.Resolve<ILandmarkAppActivationService>();
                            urlService.Activate(thirdPartyJourney);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Executed directly, not through OpenJourneyDetailsCommand, so drawing and
                    // opening the details happen in one call.
                    ShowJourneyOnMapCommand.Execute(journey);
                    // The journey details panel lists the steps of the journey opened.
                    SelectedJourney = journey;
                    TripSteps.Clear();
                    TripSteps.AddRange(TripViewModel.GetTripSteps(journey, TripRequest.FromText, TripRequest.ToText));
                    TripRequest.TripDetailsVisible = true;
                }
            }
        }

        #endregion Map panel Commands

        #region Schedule panel Commands

        /// <summary>
        /// Without a known map centre, the schedule page gets latitude and longitude 0.
        /// </summary>
        private void OnScheduleCommandExecute()
        {
            var coordinates = CurrentCoordinates;

            ShowViewModel<ScheduleViewModel>(new ScheduleViewModel.Parameter { Latitude = coordinates?.Latitude ?? 0, Longitude = coordinates?.Longitude ?? 0 });
        }

        private void OnOpenScheduleCommandExecute()
        {
            var coordinates = CurrentCoordinates;

            // Unlike ScheduleCommand, this needs a selected route and direction, whose ids preset
            // the schedule page.
            ShowViewModel<ScheduleViewModel>(new ScheduleViewModel.Parameter { Latitude = coordinates?.Latitude ?? 0, Longitude = coordinates?.Longitude ?? 0, RouteId = SelectedRoute.Id, DirectionId = SelectedDirection.Id });
        }

        private void OnShowAlertsSelectedRouteCommandExecute()
        {
            if (SelectedRoute != null)
            {
                ShowViewModel<RouteAlertsViewModel>(SelectedRoute.Id);
            }
        }

        
        #endregion Schedule panel Commands

        /// <summary>
        /// Fetches vehicles for the selected direction and publishes them for the map.
        /// </summary>
        private void TimerServiceTick(object sender, EventArgs e)
        {
            // A tick that comes while the previous poll is still running is skipped, so requests
            // do not pile up.
            if (JobsScope.IsJobActive("UpdateBusInfo"))
                return; // TOO FAST

            ALVETRA.Xamarin.Core.Helpers.ActionHelper.SafeExecute(async () =>
                {
                    // Copied once, so the result is stored on the direction it was requested for
                    // even if the selection changes during the await.
                    var direction = SelectedDirection;// arrivals are per-direction
                    if (direction != null)
                    {
                        VehiclesOnDirection result;
                        using (new TracedJobsScope(Jobs.UpdateBusInfo))
                        {
                            result = await ApiHelpers.ProcessApiRequest(() => _apiService.CurrentVehiclesOnDirection(direction.Id, true));
                        }
                        // The result is stored on the direction and then published from there for
                        // drawing.
                        direction.Vehicles = result;

                        MessengerService.Publish(new DisplayBusMessage(this) { VehiclesOnDirection = direction.Vehicles });
                    }
                }, methodName: "TimerServiceTick");
        }

        /// <summary>
        /// Resumes the screen: service items, the arrivals subscription, nearby auto refresh and
        /// the schedule timer, then one schedule refresh right away.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            _serviceItemsViewModel.Activate();
            // The token check keeps repeated activations from subscribing twice; Deactivate resets
            // it.
            if (_arrivalsMessageToken == null)
                _arrivalsMessageToken = MessengerService.SubscribeOnMainThread<NearbyArrivalsService.NearbyArrivalsUpdatedMessage>(OnArrivalsUpdated);

            // The returned value is not awaited, so activation does not wait for the first
            // arrivals.
            var refreshed = _nearbyArrivalsService.RefreshRoutes(null); // we get arrivals, later we'll be updated with stops (above)
            // don't wait until it's over, since initial map update is 
            // changed via property instead of a command, so we need to start anyway (if we're tracking only)
            _nearbyArrivalsService.StartAutoRefresh();
            _stopScheduleTimerService.Start();

            // Runs on the thread pool so activation does not wait for the schedule request.
            Task.Run(RefreshStopSchedule); // long-running
        }

        /// <summary>
        /// Saving here persists the last map view and any other settings changed while active.
        /// Arrival updates and both refreshes stop, while the bus timer keeps its state.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            _settingsService.Save();
            if (_arrivalsMessageToken != null)
            {
                MessengerService.Unsubscribe<NearbyArrivalsService.NearbyArrivalsUpdatedMessage>(_arrivalsMessageToken);
                _arrivalsMessageToken = null;
            }
            _nearbyArrivalsService.StopAutoRefresh();
            _stopScheduleTimerService.Stop();
        }

        #region Helper Methods

		/// <summary>
		/// Returns true when an open route panel was closed, and false when there was nothing to
		/// close. The flags are cleared first, and the close command then clears the selection and
		/// the map.
		/// </summary>
		public bool CouldHideRouteInfoPanel()
		{
			if (IsRouteInformationVisible)
			{
				IsScheduleExpanded = false;
				IsBottomPanelVisible = false;
				IsRouteInformationVisible = false;

				// The close command has no CanExecute predicate, so it always runs here.
				if (CloseRouteCommand.CanExecute(null))
					CloseRouteCommand.Execute(null);

				return true;
			}

			return false;
		}
        #endregion
    }
}
