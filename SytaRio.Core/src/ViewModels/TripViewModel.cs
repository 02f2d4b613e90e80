using ALVETRA.Xamarin.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Entities;
using SytaRio.Core.Extensions;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels.Items;
using static SytaRio.Core.Entities.StopDetails;

namespace SytaRio.Core.ViewModels
{
    public class TripViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets the list of transport types supported for itinerary tracking.
        /// </summary>
        internal static readonly string[] _supportedTransportTypes = [TransportType.Bus.ToString(), TransportType.LightTrain.ToString()];
        private readonly ISytaRioApiService _apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();
        private readonly ITrackingService _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
        public IBindableDataService DataService { get; } = Mvx.IoCProvider.Resolve<IBindableDataService>();
        private string _from;
        private string _to;
        private JourneyModel _currentItinerary;
        private JourneyItemViewModel _journey;
        private List<TripStepItemViewModel> _tripSteps;
        private List<LegItemViewModel> _tripStepLegs;
        private List<JourneyLegModel> _journeyLegs;
        private Action<MvxViewModel, string> _onUpdateAlert;
        private Func<MvxViewModel, object, Task> _onBack;
        private Func<MvxViewModel, object, Task> _onClose;

        /// <summary>
        /// Determines if the journey has trip steps
        /// </summary>
        public bool IsTripSteps => TripSteps != null && this.TripSteps.Count > 0;
        
        /// <summary>
        /// Currently tracking an itinerary.
        /// </summary>
        public bool IsTrackingOn => _trackingService.Itinerary.IsTrackingOn;
        /// <summary>
        /// Tracking an itinerary needs at least one bus or light-train leg, tracking mode to be
        /// available, and no bus-stop or itinerary tracking already running.
        /// </summary>
        public bool CanTrackItinerary => _journeyLegs?.Count > 0 &&
                                         _trackingService.IsTrackingModeAvailable &&
                                         !_trackingService.BusStop.IsTrackingOn &&
                                         !_trackingService.Itinerary.IsTrackingOn;

        /// <summary>
        /// Title used in the header section.
        /// </summary>
        public string Title => AppStrings.TripViewTitle;
        /// <summary>
        /// NavigateBack command title.
        /// </summary>
        public string MainActionTitle => null;
        #region Access Bindings

        /// <summary>
        /// Great for screenreaders to access the label to track itinerary.
        /// </summary>
        public string TrackItineraryActionLabel => AppStrings.TrackingTrackItinerary;
        #endregion

        #region Commands
        public MvxAsyncCommand TrackItinerary { get; set; }
        public MvxAsyncCommand CloseTrip { get; }
        public MvxCommand<TripStepItemViewModel> TripStepSelected { get; }
        #endregion

        #region Data
        public string From
        {
            get => _from;
            set => SetProperty(ref _from, value);
        }
        public string To
        {
            get => _to;
            set => SetProperty(ref _to, value);
        }
        public List<TripStepItemViewModel> TripSteps
        {
            get => _tripSteps;
            set => SetProperty(ref _tripSteps, value, () => RaisePropertyChanged(() => IsTripSteps));
        }
        public List<LegItemViewModel> TripStepLegs
        {
            get => _tripStepLegs;
            set => SetProperty(ref _tripStepLegs, value);
        }
        #endregion
        public TripViewModel()
        {
            // Subscribes to tracking changed event
            _trackingService.OnTrackingChanged += HandleTrackingChanged;

            // Sets commands
            NavigateBack = new MvxAsyncCommand(OnNavigateBack);
            TrackItinerary = new MvxAsyncCommand(OnTrackItinerary);
            CloseTrip = new MvxAsyncCommand(OnCloseTrip);
            TripStepSelected = new MvxCommand<TripStepItemViewModel>(OnTripStepSelected);
        }

        private void HandleTrackingChanged()
        {
            // Tracking state is owned by the shared service, so this view model only learns
            // about changes through this event and has to re-raise the derived flag.
            RaisePropertyChanged(() => CanTrackItinerary);

             // Shows tip - Track Trip prompt
            InvokeOnMainThreadAsync(async () =>
            {
                // The tip is shown on every tracking change; the second argument to
                // InvokeOnMainThreadAsync is passed through as true.
                await TipService.ShowTip(TipType.TripViewTrackJourney);
            }, true);
        }

        #region async bindings

        public override async Task Initialize()
        {
            await base.Initialize();

            // Sets parameters and trip structure
            InitializeFromParameter();
            // The parameter has to be read first, because LoadTrip returns early when no journey
            // was passed.
            await LoadTrip();
        }
        private void InitializeFromParameter()
        {
            Parameter viewParams = GetParameter<Parameter>();
            From = viewParams.From;
            To = viewParams.To;
            _journey = viewParams.Journey;
            _onUpdateAlert = viewParams.OnUpdateAlert;
            _onBack = viewParams.OnBack;
            _onClose = viewParams.OnClose;
        }
        /// <summary>
        /// Teardown order matters: the alert band is cleared with a null route id, the shared
        /// journey is dropped, and then at most one of the close or back callbacks runs, with close
        /// taking precedence.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            if (viewFinishing)
            {
                _trackingService.OnTrackingChanged -= HandleTrackingChanged;
            }

            // Clears alert
            _onUpdateAlert?.Invoke(this, null);

            // Removes trip from the shared storage
            DataService.CurrentJourney = null;

            // The callbacks are started on the thread pool and not awaited. OnNavigateBack clears
            // _onClose first, so leaving through the back button runs OnBack instead.
            if (_onClose != null)
            {
                Task.Run(async () =>
                {
                    await _onClose.Invoke(this, null);
                });
            }
            else if (_onBack != null)
            {
                Task.Run(async () =>
                {
                    await _onBack.Invoke(this, null);
                });
            }
        }
        /// <summary>
        /// Attempt to cancel the trip tracking
        /// </summary>
        /// <returns>true if canceled, false otherwise</returns>
        public async Task<bool> CancelTripTracking()
        { 
            // Returns true when nothing is being tracked, so callers such as OnCloseTrip can go
            // ahead without asking the user.
            if (!_trackingService.Itinerary.IsTrackingOn)
            {
                return true;
            }
            
            // Confirm cancels tracking; Continue keeps tracking running and returns false, which
            // blocks the close.
            if (await DialogService.Confirm(AppStrings.TrackingCancelItineraryMessage, AppStrings.TrackingInProgress, AppStrings.Confirm, AppStrings.Continue))
            {
                _trackingService.CancelItineraryTracking();                
                return true;
            }

            return false;
        }
        /// <summary>
        /// Removes the on close callback.
        /// </summary>
        public void RemoveOnCloseCallback()
        {
            _onClose = null;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Closes view when Header's back button is pressed.
        /// </summary>
        /// <returns>The navigate back.</returns>
        private async Task OnNavigateBack()
        {
            // Clearing _onClose before closing makes ViewDestroy fall through to the OnBack
            // callback.
            RemoveOnCloseCallback();
            await NavigationService.Close(this);
        }
        /// <summary>
        /// Loads the trip.
        /// </summary>
        private async Task LoadTrip()
        {
            if (_journey == null)
            {
                return;
            }

            // The event is logged before the journey is checked for legs, so it is logged once per
            // load whenever a journey was passed.
            FirebaseService.LogEvent("trip_planned");

            using var tracedJob = new TracedJobsScope(nameof(LoadTrip));


            // Sets tripsteps select legs collection.
            TripStepLegs = _journey.Legs.ToList();

            // sets tripsteps
            TripSteps = GetTripSteps(_journey, _from, _to);

            // Gets itinerary
            var itineraryResponse = await ApiHelpers.ProcessApiRequest<JourneyModel>(async () =>
            {
                // The step list above is shown before this request finishes; the request result
                // then replaces the shared journey.
                return await _apiService.GetItinerary(_journey.ItineraryId);
            });

            if (itineraryResponse != null)
            {
                _currentItinerary = itineraryResponse;

                // Sets current journey legs
                if (_currentItinerary.Legs != null)
                {
                    // Only bus and light-train legs are kept for tracking, compared by
                    // TransportType name, so walking or metro legs never become itinerary stops.
                    _journeyLegs = [.. _currentItinerary.Legs.Where(i => _supportedTransportTypes.Contains(i.TransportType))];

                    // Sets track itinerary state.
                    await RaisePropertyChanged(() => CanTrackItinerary);
                }
                // The refreshed journey replaces _journey and is shared through DataService, so
                // later reads use the server's itinerary rather than the parameter's copy.
                JourneyItemViewModel journey = JourneyItemViewModel.GetObject(_currentItinerary);
               
                // Refreshes itinerary
                DataService.CurrentJourney = _journey = journey;
            }
        }
        /// <summary>
        /// The steps of a journey: one per leg, the first from the start, then the final
        /// destination.
        /// </summary>
        internal static List<TripStepItemViewModel> GetTripSteps(JourneyItemViewModel journey, string from, string to)
        {
            // Creates tripsteps from journey legs
            List<TripStepItemViewModel> itinerarySteps = journey.Legs.Select(i => new TripStepItemViewModel()
            {
                Leg = i,
                Date = i.StartTimeUTC.ToLocalTime(),
                StopName = i.Stop1,
            }).ToList();

            // Sets start desintation tripstep
            TripStepItemViewModel startDestination = itinerarySteps.First();
            // First() throws when the journey has no legs, so a journey passed here needs at least
            // one leg. The first step's stop name and time are replaced with the From label and
            // the journey departure time.
            startDestination.IsStartDestination = true;
            startDestination.StopName = from;
            startDestination.Date = journey.DepartureTime;

            // Sets final destison itineray step
            var finalDestination = new TripStepItemViewModel()
            {
                IsFinalDestination = true,
                StopName = to,
                Date = journey.ArrivalTime
            };

            // The final step has no Leg, so the description loop below stops one short of the end
            // and never dereferences it. With 3 legs there are 4 steps and the loop covers indices
            // 0 to 2.
            itinerarySteps.Add(finalDestination);

            // Sets description based on transport type. 
            for (int i = 0; i < itinerarySteps.Count - 1; i++)
            {
                // Each description names the stop where the next step begins; for the last leg
                // that is the To label on the final step.
                TripStepItemViewModel currentStep = itinerarySteps[i];
                TripStepItemViewModel nextStep = itinerarySteps[i + 1];
                switch (currentStep.Leg.Type)
                {
                    case TransportType.Walk:
                        // The loop index never reaches Count, so this condition is always false
                        // and the next step's stop name is always used.
                        currentStep.Description = string.Format(AppStrings.TripViewLegTypeWalkFormat,  
                            // if item is first or last 
                            i != 0 && itinerarySteps.Count == i ? AppStrings.TripViewLegTypeFinalDestination : nextStep.StopName); 
                        break;
                    case TransportType.Car:
                        currentStep.Description =  string.Format(AppStrings.TripViewLegTypeCarFormat, 
                            // if item is first or last 
                            i != 0 && itinerarySteps.Count == i ? AppStrings.TripViewLegTypeFinalDestination : nextStep.StopName) ;
                        break;
                    case TransportType.Bus:
                        // These casts assume that a Bus, LightTrain or Metro leg is the matching
                        // subclass; any other leg of that type would throw InvalidCastException.
                        currentStep.Description = string.Format(AppStrings.TripViewLegTypeBusFormat, nextStep.StopName, ((BusLegItemViewModel)currentStep.Leg).RouteName);
                        break;
                    case TransportType.LightTrain:
                        currentStep.Description = string.Format(AppStrings.TripViewLegTypeLightTrainFormat, nextStep.StopName, ((LightTrainLegItemViewModel)currentStep.Leg).RouteName);
                        break;
                    case TransportType.Bicycle:
                        currentStep.Description = string.Format(AppStrings.TripViewLegTypeBicycleFormat, nextStep.StopName);
                        break;
                    // Leg types without a case here keep whatever Description they already had.
                    case TransportType.Metro:
                        currentStep.Description = string.Format(AppStrings.TripViewLegTypeMetroFormat, nextStep.StopName, ((MetroLegItemViewModel)currentStep.Leg).RouteName);
                        break;
                }
            }

            return itinerarySteps;
        }
        /// <summary>
        /// Sets the tracking overlay view for the current itinerary legs/stops
        /// </summary>
        private async Task OnTrackItinerary()
        {
            if (!await DialogService.Confirm(AppStrings.TrackingTrackItineraryMessage, AppStrings.TrackingTrackItinerary,
                AppStrings.Confirm, AppStrings.Decline))
            {
                return;
            }
            // A null result means there were no trackable legs; tracking then does not start, even
            // though the user has confirmed.
            var itineraryStops = GetItineraryStops(_journeyLegs);

            // Checks that all stops are accounted for.
            if (itineraryStops != null)
            {
                string itineraryDetails = string.Format(AppStrings.TripViewItineraryTrackingDetailsFormat, From, To);
                // Starts tracking itinerary stops
                _trackingService.StartItineraryTracking(itineraryDetails, itineraryStops);
            }
        }
        /// <summary>
        /// Gets the itinerary stops from the current journey legs.
        /// </summary>
        internal static List<ItineraryStop> GetItineraryStops(List<JourneyLegModel> journeyLegs)
        {
            if (journeyLegs == null || journeyLegs.Count == 0)
            {
                return null;
            }

            var tripStops = new List<ItineraryStop>();

            foreach (var leg in journeyLegs)
            {
                // Each leg contributes a start and a final stop in order, so legs A→B and B→C give
                // A, B, B, C before transfer handling.
                var startStop = GetItineraryStop(leg, ItineraryStopType.StartStop);
                var finalStop = GetItineraryStop(leg, ItineraryStopType.FinalStop);

                // Check for same start and end stop anywhere in tripStops
                var repeatedStartStop = tripStops.FirstOrDefault(r => r.StopId == startStop.StopId);

                // When a leg starts where an earlier stop has the same id, that earlier entry is
                // removed and the new start becomes a TransferStop. In the example above this
                // gives A, C, B(transfer), with the transfer moved behind the earlier leg's final
                // stop. Only the first match is removed.
                if (repeatedStartStop != null)
                {
                    tripStops.Remove(repeatedStartStop);
                    startStop.Type = ItineraryStopType.TransferStop;
                }

                tripStops.Add(startStop);
                tripStops.Add(finalStop);
            }

            return tripStops;
        }
        /// <summary>
        /// Gets the itinerary stop from the journey leg.
        /// </summary>
        private static ItineraryStop GetItineraryStop(JourneyLegModel leg, ItineraryStopType stopType)
        {
            // Sets start or final stop details 
            bool isStartStop = stopType == ItineraryStopType.StartStop;
            // Stop1 fields describe the start of the leg and Stop2 fields the end; every field
            // below has to follow the same choice.
            string stopId = stopType == ItineraryStopType.StartStop ? leg.Stop1ID : leg.Stop2ID;
            double latitude = isStartStop ? leg.Lat1 : leg.Lat2;
            double longitude = isStartStop ? leg.Lon1 : leg.Lon2;
            Beacon beacon = isStartStop ? leg.Beacon1 : leg.Beacon2;
            string stopName = isStartStop ? leg.Stop1Name : leg.Stop2Name;

            var itineraryStep = new ItineraryStop
            {                    
                StopId = stopId,
                Type = stopType,
                Beacon = beacon,
                StopLocation = new Coordinates() { Latitude = latitude, Longitude = longitude },
                StopDetails = new StopDetails
                {
                    RouteId = leg.RouteId,
                    RouteName = leg.RouteName,
                    RouteDirectionId = leg.DirectionId,
                    OrgId = leg.AgencyId,
                    OrgAbbr = leg.AgencyAbbr,
                    StopId = stopId,
                    StopName = stopName,
                    Beacon = beacon,
                    Lat = latitude,
                    Lon = longitude,
                    Location = new GeoPoint(latitude, longitude),
                    Cardinal = leg.TripCardinalDirection
                }
            };
            return itineraryStep;
        }

        /// <summary>
        /// Handles the CloseTrip command. Either closes the trip view or navigates back to the previous view.
        /// </summary>
        private async Task OnCloseTrip()
        {
            if (await CancelTripTracking())
            {
                // CanExecute is checked so that a command which is already running is not executed
                // a second time.
                if (NavigateBack.CanExecute())
                {
                    // Navigates back to the previous view.
                    await NavigateBack.ExecuteAsync();
                }
            }
        }
        /// <summary>
        /// Handles the selection of a trip step. Moves the map to the selected trip step location and clears alerts.
        /// </summary>
        private void OnTripStepSelected(TripStepItemViewModel tripStep)
        {
            // Sets map to trip step lat/lon
            if (tripStep?.Leg?.Position1 != null)
            {
                // The map is centred on the start position of the step's leg at zoom 16; the
                // final-destination step has no Leg, so selecting it leaves the map where it is.
                DataService.MoveMap(tripStep.Leg.Position1, true, 16);
            }

            // Sets the selected routeId to clear alert message from home view
            string routeId = tripStep?.Leg?.HasAlerts == true ? tripStep.Leg.RouteId : null;
            // This is called even when routeId is null, which clears the home view alert for steps
            // whose leg has no alerts.
            _onUpdateAlert?.Invoke(this, routeId);

            // Shows tip - Trip View alert band tip.
            if (!string.IsNullOrEmpty(routeId))
            {
                InvokeOnMainThread(async () =>
                {
                    await TipService.ShowTip(TipType.HomeViewTripAlert);
                }, true);
            }
        }
        #endregion

        /// <summary>
        /// Represents parameters required to initiate a trip from one location to another.
        /// </summary>
        /// <remarks>Use this class to encapsulate all information needed to request trip details,
        /// including starting and ending locations, and optional callback functions for handling user navigation and
        /// view closing. The callback properties are excluded from serialization and should not be persisted or
        /// transmitted across process boundaries.</remarks>
        public class Parameter
        {
            /// <summary>
            /// Gets or sets the departure point for the trip.
            /// </summary>
            public string From { get; set; }
            /// <summary>
            /// Gets or sets the final destination for the trip.
            /// </summary>
            public string To { get; set; }
            /// <summary>
            /// Gets or sets the journey details to be updated with the new trip.
            /// </summary>
            public JourneyItemViewModel Journey { get; set; }
            /// <summary>
            /// Gets or sets a callback that is invoked when the trip route alert is updated.
            /// </summary>
            /// <remarks>The callback receives the MvxViewModel for the trip request and a string
            /// parameter containing the route id of the alert, or null. This property is not serialized or
            /// deserialized.</remarks>
            [JsonIgnore]
            public Action<MvxViewModel, string> OnUpdateAlert { get; set; }
            /// <summary>
            /// Gets or sets a callback that is invoked when navigation returns to the view.
            /// </summary>
            /// <remarks>Use this property to execute custom logic when the user navigates back to the
            /// associated view. The callback receives the view model and an optional state object. This property is
            /// excluded from serialization.</remarks>
            [JsonIgnore]
            public Func<MvxViewModel, object, Task> OnBack { get; set; }
            /// <summary>
            /// Gets or sets a callback function that is invoked when the associated item is closed.
            /// </summary>
            /// <remarks>The callback receives a MvxViewModel instance and an optional state object
            /// related to the close event. This property is excluded from serialization to prevent unintended transfer
            /// or persistence of delegate references.</remarks>
            [JsonIgnore]
            public Func<MvxViewModel, object, Task> OnClose { get; set; }
        }
    }
}
