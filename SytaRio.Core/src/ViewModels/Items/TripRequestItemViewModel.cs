/*
 * Holds the state of one trip request: a start and an end point, each stored as a latitude, a
 * longitude and an optional name, plus the trip time and the found journeys. The ends are set by
 * choosing a place through the messenger, by swapping and by clearing. Each of these steps
 * publishes ShowMarkerOnMapMessage so the map shows the right markers, then refreshes whether
 * FindItineraryCommand can run. Toggling a route option or resetting the start time flips a shared
 * setting or sets the time, then reruns the search when the command allows. Display and
 * accessibility texts are computed from the ends and raised by the setters that feed them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Messenger;
using SytaRio.Core.Extensions;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using MvvmCross.Plugin.Messenger;

namespace SytaRio.Core.ViewModels.Items
{
    public partial class TripRequestItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// ToText shows this while the end point has zero coordinates.
        /// </summary>
        private const string TapHoldTipString = "(tap here or long tap on the map)";
        /// <summary>
        /// FromText shows this while the start point has zero coordinates; the can-execute check
        /// still lets a search run with one end set when the user location is known.
        /// </summary>
        private const string CurrentLocationString = "(current location)";
        private readonly ISytaRioApiService _apiService;
        private readonly IRoutingService _routingService;
        private readonly IDialogService _dialogService;
        private readonly IMvxMessenger _messengerService;
        private readonly ISettingsService<AppSettings> _settingsService;
        /// <summary>
        /// Keeping the token in a field keeps the subscription alive, since MvvmCross messenger
        /// subscriptions are weak by default and drop once their token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _selectPlaceToken;

        public TripRequestItemViewModel(ISytaRioApiService apiService,
            IRoutingService routingService,
            IDialogService dialogService,
            IMvxMessenger messengerService,
            ISettingsService<AppSettings> settingsService)
        {
            _apiService = apiService;
            _routingService = routingService;
            _dialogService = dialogService;
            _messengerService = messengerService;
            _settingsService = settingsService;

            // The handler is awaited inside an async lambda, so Execute returns to the caller
            // before the work finishes.
            ChooseFromTo = new MvxCommand<Coordinates>(
                async (c) =>
                {
                    await OnChooseFromToExecute(c);
                },
                        CanChooseFromToExecute);

            Journeys = new ObservableRangeCollection<JourneyItemViewModel>();

            // Re-entry is held back by FindItineraryCommandCanExecute, which refuses while the
            // "FindTrip" job is active.
            FindItineraryCommand = new MvxCommand(async () =>
            {
                await OnFindItineraryCommandExecute();
            }, FindItineraryCommandCanExecute);

            ClearFromTo = new MvxCommand<string>(OnClearFromToExecute);
            PickAddress = new MvxCommand<string>(OnPickAddressExecuted);

            // Handling the message on the main thread lets the handler set bound properties and
            // publish map messages directly.
            _selectPlaceToken = _messengerService.SubscribeOnMainThread<SelectPlaceMessage>(OnSelectPlaceMessageReceived);

            EnableDisableMetroRouteOption = new MvxCommand(OnEnableDisableMetroRouteOptionExecuted);
            EnableDisableBusRouteOption = new MvxCommand(OnEnableDisableBusRouteOptionExecuted);

            SetStartTimeToNow = new MvxCommand<DateTime?>(OnSetStartTimeToNowExecuted);

            SwitchAddressesButton = new MvxCommand(OnSwitchAddressesButtonExecuted);

            GetTicketsCommand = new MvxCommand(OnGetTicketsCommandExecuted);
        }

        public ObservableRangeCollection<JourneyItemViewModel> Journeys { get; private set; }

        private double _latitude1;
        /// <summary>
        /// Each coordinate setter also raises FromText and FromAccessibilityText, because both are
        /// computed from the coordinates and the name and are not stored.
        /// </summary>
        public double Latitude1
        {
            get { return _latitude1; }
            set
            {
                SetProperty(ref _latitude1, value);
                RaisePropertyChanged(() => FromText);
                RaisePropertyChanged(() => FromAccessibilityText);
            }
        }

        private double _longitude1;
        public double Longitude1
        {
            get { return _longitude1; }
            set
            {
                SetProperty(ref _longitude1, value);
                RaisePropertyChanged(() => FromText);
                RaisePropertyChanged(() => FromAccessibilityText);
            }
        }

        private double _latitude2;
        /// <summary>
        /// Changing either end coordinate raises ToText and ToAccessibilityText for the same reason
        /// as the start coordinates.
        /// </summary>
        public double Latitude2
        {
            get { return _latitude2; }
            set
            {
                SetProperty(ref _latitude2, value);
                RaisePropertyChanged(() => ToText);
                RaisePropertyChanged(() => ToAccessibilityText);
            }
        }

        private double _longitude2;
        public double Longitude2
        {
            get { return _longitude2; }
            set
            {
                SetProperty(ref _longitude2, value);
                RaisePropertyChanged(() => ToText);
                RaisePropertyChanged(() => ToAccessibilityText);
            }
        }

        private string _from;
        /// <summary>
        /// A null or empty name makes FromText fall back to the formatted coordinates.
        /// </summary>
        public string From
        {
            get { return _from; }
            set
            {
                SetProperty(ref _from, value);
                RaisePropertyChanged(() => FromText);
                RaisePropertyChanged(() => FromAccessibilityText);
            }
        }

        private string _to;
        public string To
        {
            get { return _to; }
            set
            {
                SetProperty(ref _to, value);
                RaisePropertyChanged(() => ToText);
                RaisePropertyChanged(() => ToAccessibilityText);
            }
        }

        private DateTime? _startTime;
        /// <summary>
        /// Raising TripTime here keeps the picked time in step, since it reads StartTime unless the
        /// type is ArriveAt.
        /// </summary>
        public DateTime? StartTime
        {
            get { return _startTime; }
            set
            {
                SetProperty(ref _startTime, value);
                RaisePropertyChanged(() => TripTime);
            }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                SetProperty(ref _endTime, value);
                RaisePropertyChanged(() => TripTime);
            }
        }

        private TripTimeType _tripTimeType;
        /// <summary>
        /// Whether the rider's time is the start time (leave at) or the end time (arrive at).
        /// </summary>
        public TripTimeType TripTimeType
        {
            get { return _tripTimeType; }
            set
            {
                SetProperty(ref _tripTimeType, value);
                RaisePropertyChanged(() => TripTime);
            }
        }

        /// <summary>
        /// The time the rider picked; null while the trip leaves now.
        /// </summary>
        public DateTime? TripTime => TripTimeType == TripTimeType.ArriveAt ? EndTime : StartTime;
        
        private bool _tripDetailsVisible;
        public bool TripDetailsVisible
        {
            get { return _tripDetailsVisible; }
            set {
                // SetProperty returns true only when the value really changed, so
                // IsQTicketingEnabled is raised only then.
                if (SetProperty(ref _tripDetailsVisible, value))
                {
                    RaisePropertyChanged(() => IsQTicketingEnabled);
                }
            }
        }

        private bool _tripResultsVisible;
        public bool TripResultsVisible
        {
            get { return _tripResultsVisible; }
            set
            {
                SetProperty(ref _tripResultsVisible, value);
            }
        }

        /// <summary>
        /// The setting stores a disabled flag, so the option reads as its negation; the toggle
        /// command raises this property by hand because settings changes raise nothing here.
        /// </summary>
        public bool IsMetroOptionEnabled
        {
            get { return !_settingsService.Settings.TripIsMetroDisabled; }
        }

        public bool IsQTicketingEnabled
        {
            // Shown only when branding turns the option on and the trip details are visible.
            get { return Branding.ShowQTicketingOption && TripDetailsVisible; }
        }

        public bool IsBusOptionEnabled
        {
            get { return !_settingsService.Settings.TripIsBusDisabled; }
        }

        public string FromText
        {
            get
            {
                // With no name, the coordinates are printed to at most five decimals with trailing
                // zeros dropped, using the current culture: latitude 12.3456789 and longitude 98.7
                // give "12.34568, 98.7".
                return IsFromDefined
                    ? (!string.IsNullOrEmpty(From) ? From : string.Format("{0:0.#####}, {1:0.#####}", _latitude1, _longitude1))
                    : CurrentLocationString;
            }
        }

        public string ToText
        {
            get
            {
                return IsToDefined
                    ? (!string.IsNullOrEmpty(To) ? To : string.Format("{0:0.#####}, {1:0.#####}", _latitude2, _longitude2))
                    : TapHoldTipString;
            }
        }

        /// <summary>
        /// An unset start uses a fixed accessibility string instead of wrapping the "(current
        /// location)" placeholder.
        /// </summary>
        public string FromAccessibilityText => IsFromDefined
            ? string.Format(AppStrings.TripPlannerViewAccessibilityFromFormat, FromText)
            : AppStrings.TripPlannerViewAccessibilityFromDefaultValue;

        public string ToAccessibilityText => IsToDefined
            ? string.Format(AppStrings.TripPlannerViewAccessibilityToFormat, ToText)
            : AppStrings.TripPlannerViewAccessibilityToDefaultValue;

        private bool IsToDefined
        {
            // Zero in either coordinate marks the end as unset; clearing relies on this by setting
            // both to zero.
            get { return _latitude2 != 0 && _longitude2 != 0; }
        }

        private bool IsFromDefined
        {
            get { return _latitude1 != 0 && _longitude1 != 0; }
        }

        public bool IsTripLoading
        {
            // Reads the active state of the job named "FindTrip"; the can-execute check depends on
            // this name.
            get { return JobsScope.IsJobActive("FindTrip"); }
        }

        public MvxCommand<Coordinates> ChooseFromTo { get; set; }
        /// <summary>
        /// Told after a long-pressed point was asked about whether an end was chosen for it.
        /// </summary>
        public Action<bool> FromToChosen { get; set; }
        public MvxCommand FindItineraryCommand { get; set; }
        public MvxCommand<string> ClearFromTo { get; set; }
        public MvxCommand<string> PickAddress { get; set; }

        public MvxCommand EnableDisableMetroRouteOption { get; set; }
        public MvxCommand EnableDisableBusRouteOption { get; set; }
        public MvxCommand<DateTime?> SetStartTimeToNow { get; set; }
        public MvxCommand SwitchAddressesButton { get; set; }
        public MvxCommand GetTicketsCommand { get; set; }

        private void OnGetTicketsCommandExecuted()
        {
            // The launcher is resolved from the IoC container at call time rather than taken in
            // the constructor.
            var appLauncher = Mvx.IoCProvider.Resolve<IQTicketingAppLauncherService>();
            appLauncher.LaunchApp();
        }

        private void OnSetStartTimeToNowExecuted(DateTime? value)
        {
            // The value may be null; the search reruns only when the command allows.
            StartTime = value;
            if (FindItineraryCommand.CanExecute())
                FindItineraryCommand.Execute();
        }

        private void OnEnableDisableBusRouteOptionExecuted()
        {
            // The flag is flipped on the shared settings object in place, so every reader of these
            // settings sees the change.
            var settings = _settingsService.Settings;
            settings.TripIsBusDisabled = !settings.TripIsBusDisabled;
            RaisePropertyChanged(() => IsBusOptionEnabled);
            if (FindItineraryCommand.CanExecute())
                FindItineraryCommand.Execute();
        }

        private void OnEnableDisableMetroRouteOptionExecuted()
        {
            var settings = _settingsService.Settings;
            settings.TripIsMetroDisabled = !settings.TripIsMetroDisabled;
            RaisePropertyChanged(() => IsMetroOptionEnabled);
            if (FindItineraryCommand.CanExecute())
                FindItineraryCommand.Execute();
        }

        private bool CanChooseFromToExecute(Coordinates arg)
        {
            // Always allows choosing, whatever point is passed.
            return true;
        }

        internal void SetToTripRequest(Coordinates coordinates, string addressName)
        {
            // The end marker is moved to the new point, then a null-coordinate generic marker
            // message is sent, before the fields change.
            _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = coordinates, MarkerType = MarkerType.To });
            _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.Generic });

            Latitude2 = coordinates.Latitude;
            Longitude2 = coordinates.Longitude;
            To = addressName;

            // The coordinates feed the can-execute check, so the command must be told to re-query
            // it.
            FindItineraryCommand.RaiseCanExecuteChanged();
        }

        internal void SetFromTripRequest(Coordinates coordinates, string addressName)
        {
            _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = coordinates, MarkerType = MarkerType.From });
            _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.Generic });

            Latitude1 = coordinates.Latitude;
            Longitude1 = coordinates.Longitude;
            From = addressName;

            FindItineraryCommand.RaiseCanExecuteChanged();
        }

        private bool FindItineraryCommandCanExecute()
        {
            // Runs only while no search is loading, and when both ends are set, or when the user
            // location is known and at least one end is set: start unset, end set and a known
            // location gives true.
            var isFromDefined = Latitude1 != 0 && Longitude1 != 0;
            var isToDefined = Longitude2 != 0 && Longitude2 != 0;
            var isLocationAvailable = AppStateService.AppState.UserLocation != null;
            return !IsTripLoading && (isToDefined && isFromDefined || (isLocationAvailable && (isFromDefined || isToDefined)));
        }

        private void OnPickAddressExecuted(string parameter)
        {
            // The parameter is passed unchanged to the address chooser.
            ShowViewModel<AddressChooseViewModel>(parameter);
        }

        private void OnClearFromToExecute(string obj)
        {
            // Only the exact lowercase strings "from" and "to" clear an end; any other value, null
            // included, only clears the generic marker.
            var isFrom = obj == "from";
            var isTo = obj == "to";
            if (isTo || isFrom)
            {
                if (isFrom)
                {
                    // The chained assignment sets Latitude1 to zero first, then Longitude1, each
                    // raising the start texts.
                    Longitude1 =
                        Latitude1 = 0;
                    From = null;
                    _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.From });
                }

                if (isTo)
                {
                    Longitude2 =
                        Latitude2 = 0;
                    To = null;
                    _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.To });
                }
            }
            else
            {
                _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.Generic });
            }


            // Runs on every branch so the command re-reads the now cleared coordinates.
            FindItineraryCommand.RaiseCanExecuteChanged();
        }

        private void OnSelectPlaceMessageReceived(SelectPlaceMessage msg)
        {

            // The message says which end it fills; its item's title becomes the name.
            if (msg.IsFrom)
                SetFromTripRequest(msg.Item.Coordinates, msg.Item.Title);
            else
                SetToTripRequest(msg.Item.Coordinates, msg.Item.Title);

            // Searches by itself only once both ends are set, even though the command can also run
            // with one end and the user location.
            if (IsToDefined && IsFromDefined)
                FindItineraryCommand.Execute();
        }

        private void OnSwitchAddressesButtonExecuted()
        {
            // The old ends are captured before any change, because setting the start overwrites
            // the values the end branch would read; with only start A set, the start is cleared
            // and A becomes the end.
            var isFromDefined = IsFromDefined;
            var isToDefined = IsToDefined;

            var oldFromLocation = isFromDefined ? new Coordinates
            {
                Latitude = Latitude1,
                Longitude = Longitude1
            } : null;
            var oldFromName = isFromDefined ? From : null;

            var oldToLocation = isToDefined ? new Coordinates
            {
                Latitude = Latitude2,
                Longitude = Longitude2
            } : null;
            var oldToName = isToDefined ? To : null;

            if (isToDefined)
                SetFromTripRequest(oldToLocation, oldToName);
            else
                OnClearFromToExecute("from");

            if (isFromDefined)
                SetToTripRequest(oldFromLocation, oldFromName);
            else
                OnClearFromToExecute("to");

            if (IsToDefined && IsFromDefined)
                FindItineraryCommand.Execute();
        }

        private MoveCameraMessage CalculateBestViewForTrip(IList<Coordinates> locations, double mapWidth, double mapHeight, int buffer)
        {
            // Fits a camera to a list of points: it builds their bounding box, centres on it and
            // derives a zoom from the map size in pixels less a buffer on each side.
            MoveCameraMessage r;

            //Find centre point.
            var center = new Coordinates();

            var zoom = 0.0;

            // Starting each bound at the opposite extreme lets the first point replace all four;
            // an empty list leaves them crossed, which gives centre (0, 0) and, through the cap
            // below, zoom 14.
            var north = -85.0;
            var south = 85.0;
            var east = -180.0;
            var west = 180.0;

            for (var i = 0; i < locations.Count; i++)
            {
                if (locations[i].Latitude > north)
                    north = locations[i].Latitude;
                if (locations[i].Latitude < south)
                    south = locations[i].Latitude;
                if (locations[i].Longitude > east)
                    east = locations[i].Longitude;
                if (locations[i].Longitude < west)
                    west = locations[i].Longitude;
            }

            // The centre is the midpoint of the box: points at latitudes 10 and 20 give latitude
            // 15.
            center.Latitude = ((north + south) / 2);
            center.Longitude = ((east + west) / 2);

            //Calculate the zoom level needed to fit the specified points.
            var zoom1 = 0.0;
            var zoom2 = 0.0;

            // A box with zero width or height, as with a single point, leaves both zooms at 0, so
            // the camera ends at zoom 0.
            if ((east != west) && (north != south))
            {
                //zoom1 is zoom level to fit all points excluding a buffer area around them.
                zoom1 = Math.Log((1.40625 * (mapWidth - 2 * buffer)) / (east - west)) / Math.Log(2);
                zoom2 = Math.Log((0.703125 * (mapHeight - 2 * buffer)) / (north - south)) / Math.Log(2);
            }

            // The smaller of the two zooms is the one that fits the box both across and down.
            zoom = zoom1 < zoom2 ? zoom1 : zoom2;
            //Smaller than 14 zoom level is preferred
            zoom = zoom < 14 ? zoom : 14;

            r = new MoveCameraMessage(this) { Center = center, Zoom = zoom };
            // The reason string tags where this camera move came from.
            r.Reason = "TripRequest.ViewTrip";
            return r;
        }
    }
}
