/*
 * Drives the main map screen. It binds storyboard outlets and code-built tables to HomeViewModel,
 * keeps a Google Maps view in step with the view model's camera position and zoom, and draws route
 * lines, stop dots, vehicle markers, itinerary legs, trip pins and fare-card markers in answer to
 * messenger messages. ViewDidLoad runs its steps in a fixed order: subscriptions, map, table
 * sources, bar buttons and the draggable panel behaviour all exist before the binding set is
 * applied. Each overlay kind lives in its own collection, which its handler clears before drawing
 * again. GPS fixes and camera idle events both write the shared ProxyLocationService location.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.FluentLayouts.Touch;
using CoreAnimation;
using CoreGraphics;
using CoreLocation;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using ALVETRA.Xamarin.iOS;
using Foundation;
using Google.Maps;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using UIKit;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using SytaRio.Core.Messenger;
using MarkerType = SytaRio.Core.MarkerType;
// ReSharper disable UnusedMethodReturnValue.Local

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// MvxFromStoryboard makes MvvmCross create this controller from the storyboard, and Register
    /// exposes the class to Objective-C as HomeView so the storyboard can instantiate it through
    /// the handle constructor below.
    /// </summary>
    [MvxFromStoryboard]
    [Register("HomeView")]
    public class HomeView : BaseView<HomeViewModel>
    {
        /// <summary>
        /// Created in ViewDidLoad only when location services are enabled, so it stays null
        /// otherwise. The authorization, update and failure handlers are attached only to an
        /// instance that exists, so they never run against null.
        /// </summary>
        private CLLocationManager _locationManager;

        private const float BottomPanelHeight = 128;
        /// <summary>
        /// Serves as the estimated row height of the arrivals table, the per-row height in the
        /// CurrentRoutes layout sum and the fixed width of that table.
        /// </summary>
        private const float _arrivalCellHeight = 60;

        /// <summary>
        /// Resolved once in the constructor. Camera idle events write the map centre to it, and GPS
        /// updates write the user location to it while tracking is on, so it holds whichever of the
        /// two was written last.
        /// </summary>
        private ProxyLocationService _proxyLocationService;
        /// <summary>
        /// Raised by MoveCamera and consumed by the next CameraPositionIdle event, which uses it to
        /// tell code-driven camera moves from user pans.
        /// </summary>
        private bool _cameraMovedProgrammatically;
        private MapView _map;
        /// <summary>
        /// Created lazily on the first camera idle event with a 500-metre radius. Every later idle
        /// event only moves it to the new camera target.
        /// </summary>
        private Circle _areaCircle;
        /// <summary>
        /// _stopDots, _routeMarkers and _fareCardMarkers each own the markers of one overlay kind.
        /// OnMarkerTapped tells which kind a tapped marker belongs to by matching its native Handle
        /// against these lists.
        /// </summary>
        private readonly List<Marker> _stopDots = new List<Marker>();
        private readonly List<Marker> _routeMarkers = new List<Marker>();
        private readonly List<Marker> _fareCardMarkers = new List<Marker>();

        /// <summary>
        /// Tokens stay in fields because the MvvmCross messenger holds subscriptions weakly by
        /// default, so a dropped token can end its subscription. A non-null token also keeps
        /// SubscribeToMessages from subscribing the same handler twice.
        /// </summary>
        private MvxSubscriptionToken _displayRouteMessageToken;
        private MvxSubscriptionToken _routesNearbyUpdatedToken;
        private MvxSubscriptionToken _displayBusMessageToken;
        private MvxSubscriptionToken _displayItineraryMessageToken;
        private MvxSubscriptionToken _displayStopMessageToken;
        private MvxSubscriptionToken _moveCameraMessageToken;
        private MvxSubscriptionToken _markerOnMapMessageToken;
        private MvxSubscriptionToken _selectPlaceToken;
        private MvxSubscriptionToken _showJourneyMessageToken;
        private MvxSubscriptionToken _itineraryTrackingMessageToken;
        private MvxSubscriptionToken _displayFareCardsMessageToken;
        /// <summary>
        /// The route stop marker that currently shows the highlighted icon. A tap on another route
        /// marker restores this one's normal icon before it is replaced.
        /// </summary>
        private Marker _selectedStopMarker;
        /// <summary>
        /// Vehicle markers keyed by trip id. Each bus message moves the markers of known trips,
        /// adds markers for new trips and removes markers whose trip is no longer listed.
        /// </summary>
        private Dictionary<string, Marker> _busMarkers = new Dictionary<string, Marker>();
        /// <summary>
        /// Created in HandleExpanderPanel and read by IsBottomPanelVisible, BehaviorPanelHeightMode
        /// and UpdateMapPadding. BehaviorPanelHeightMode calls it without a null check, so it must
        /// exist before bindings are applied.
        /// </summary>
        private DraggableViewBehavior _behavior;
        /// <summary>
        /// Route polylines keyed by direction variant id. ClearRouteMarkers detaches and empties
        /// them before each new route is drawn.
        /// </summary>
        private readonly Dictionary<string, Polyline> _routePolylines = new Dictionary<string, Polyline>();
        private UITableView _arrivalsTableView;
        private UITableView _scheduleTableView;
        private UIBarButtonItem _searchButton;
        private UIBarButtonItem _planTripButton;
        /// <summary>
        /// _tripFromMarker, _tripMarker and _tripToMarker each hold at most one pin, one per
        /// MarkerType, and ClearMarker removes the old pin before a new one is placed.
        /// </summary>
        private Marker _tripFromMarker;
        private Marker _tripMarker;
        private Marker _tripToMarker;
        /// <summary>
        /// Info window anchor for fare-card markers: horizontally centred, 30 percent down the
        /// icon. The static (0.5, 0.5) anchor below centres stop and route icons on their
        /// coordinate.
        /// </summary>
        private readonly CGPoint _defaultInfoGroundAnchor = new CGPoint(0.5, 0.3);
        private static readonly CGPoint _anchorMedium = new CGPoint(0.5, 0.5);
        private readonly List<Polyline> _journeyPolylines = new List<Polyline>();
        /// <summary>
        /// Maps a route marker's native handle to its stop id. It is filled when a route is drawn,
        /// read when a route marker is tapped, and emptied in ClearRouteMarkers.
        /// </summary>
        private readonly Dictionary<nint, string> _routeMarkersToStopMapping = new Dictionary<nint, string>();
        /// <summary>
        /// The minutes source and the journey legs source are handed to the schedule and itinerary
        /// table sources in ConfigureTableViews, and each is also bound to its own view model data.
        /// </summary>
        private readonly UpcomingScheduleMinutesSource _upcomingScheduleMinutesSource = new UpcomingScheduleMinutesSource();
        private readonly TripJourneyLegsCollectionSource _journeyLegsCollectionSource = new TripJourneyLegsCollectionSource();
        /// <summary>
        /// When set, UpdateMapPadding hides it while the bottom panel is visible and shows it again
        /// when the panel is gone.
        /// </summary>
        private UIImageView _mapTilerLogoView;

        private ArrivalsTableSource _arrivalsSource;
        private UpcomingArrivalsSource _upcomingArrivalsSource;
        private UpcomingScheduleSource _upcomingScheduleSource;
        private TripJourneysSource _tripsSource;
        private TripDetailsSource _tripDetailsSource;

        /// <summary>
        /// Holds the arrivals table's single bottom constraint. The CurrentRoutes setter removes it
        /// before adding a replacement, so at most one is ever installed.
        /// </summary>
        private Cirrious.FluentLayouts.Touch.FluentLayout _bottomToTableViewConstraint;

        ///<summary>
        /// Constructor for Touch.
        ///</summary>
        public HomeView (nint handle) : base (handle)
        {
            // This is required, without it app does not work
            Title = "City Transit";
            // Resolved here so the shared location service is ready before any camera idle event
            // or GPS update writes to it.
            _proxyLocationService = Mvx.IoCProvider.Resolve<ProxyLocationService>();
        }

        /// <summary>
        /// Target of a one-way binding. The getter reads the view model directly; the setter does
        /// not store the list and only resizes the arrivals table to fit its row count.
        /// </summary>
        public List<RouteInfoItemViewModel> CurrentRoutes
        {
            get => TypedViewModel.CurrentRoutes;
            set
            {
                var keyWindow = UIApplication.SharedApplication.GetKeyWindow();
                // A null list or a missing key window leaves the current layout untouched.
                if (value == null || View?.Frame == null || keyWindow?.SafeAreaInsets == null) return;

                var topHeight = View.Frame.Height - keyWindow.SafeAreaInsets.Bottom;
                var tableViewHeight = _arrivalCellHeight * value.Count + 10;

                // Example: an 800-point view with a 34-point bottom inset gives topHeight 766;
                // three routes need 60 * 3 + 10 = 190, so the constant is 576. Thirteen routes
                // need 790, more than 766, so the constant falls back to 49.
                var constant = topHeight > tableViewHeight ? topHeight - tableViewHeight : 49;

                // The old constraint is removed first; adding a second bottom constraint beside it
                // would conflict with it.
                if (_bottomToTableViewConstraint != null)
                    View.RemoveConstraints(_bottomToTableViewConstraint);

                _bottomToTableViewConstraint = _arrivalsTableView.AtBottomOf(TabBar, constant);
                View.AddConstraints(_bottomToTableViewConstraint);
            }
        }

        /// <summary>
        /// Subscriptions, map, tables and the other views are set up before the binding set is
        /// created, because many bindings target objects those steps create, such as the table
        /// sources, bar buttons and _behavior.
        /// </summary>
        public override void ViewDidLoad ()
        {
            base.ViewDidLoad ();
            
            // Subscribing before ConfigureMapView means any message sent while OnMapReady runs
            // already has its handler in place.
            SubscribeToMessages();

            ConfigureBranding();

            View.BackgroundColor = Theme.AccentColor;

            ConfigureMapView();

            ConfigureTableViews();
            ConfigureOtherViews ();

            var set = this.CreateBindingSet<HomeView, HomeViewModel> ();

            // Position and zoom are two-way: UpdateCurrentPositionAndZoom writes these properties
            // and raises CurrentPositionChanged and CurrentZoomChanged, the events MvvmCross
            // listens to for the view-to-model direction.
            set.Bind (this).For (v => v.CurrentPosition).To (vm => vm.CurrentCoordinates).TwoWay ();
            set.Bind (this).For (v => v.CurrentZoom).To (vm => vm.CurrentZoom).TwoWay ();
            set.Bind (this).For (v => v.IsBottomPanelVisible).To (vm => vm.IsBottomPanelVisible).OneWay ();
            // The route information panel and the trip planner panel are bound to the same flag
            // with opposite sense, so only one of them is shown at a time.
            set.Bind (RouteInfoPanel).For (v => v.Hidden).To (vm => vm.IsRouteInformationVisible).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (TripPlannerPanel).For (v => v.Hidden).To (vm => vm.IsRouteInformationVisible).OneWay ();
            set.Bind (NearbyRoutesPanel).For (v => v.Hidden).To (vm => vm.IsNearbyRoutesEmpty).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            // CurrentRoutes feeds two targets: the arrivals source gets the rows, and this view's
            // CurrentRoutes setter resizes the table to their count.
            set.Bind (_arrivalsSource).To (vm => vm.CurrentRoutes).OneWay();
            set.Bind (this).For (v => v.CurrentRoutes).To (vm => vm.CurrentRoutes).OneWay();
            set.Bind (_arrivalsSource).For (s => s.SelectionChangedCommand).To (vm => vm.RouteSelectedCommand).OneWay ();
            set.Bind (_upcomingArrivalsSource).To(vm => vm.SelectedDirection.UpcomingArrivals).OneWay();
            set.Bind (LocateMeButton).To (vm => vm.ShowMyLocation).OneWay ();
            set.Bind (LocateMeButton).For (v => v.Hidden).To (vm => vm.IsDirectionsModeOn).OneWay ();
            set.Bind (AlertsButton).To(vm => vm.ShowAlertsSelectedRouteCommand).OneWay();
            set.Bind (this).For(r => r.AlertsButtonShown).To(vm => vm.SelectedRoute.HasAlerts).OneWay();
            set.Bind (_upcomingScheduleMinutesSource).For (s => s.Table).To (vm => vm.StopSchedulePanel.Table).OneWay ();
            set.Bind (_journeyLegsCollectionSource).For (s => s.Journeys).To (vm => vm.TripRequest.Journeys).OneWay ();
            set.Bind (_tripsSource).To (vm => vm.TripRequest.Journeys).OneWay ();
            set.Bind (_tripsSource).For (s => s.SelectionChangedCommand).To (vm => vm.OpenJourneyDetailsCommand).OneWay ();
            set.Bind (_upcomingScheduleSource).To (vm => vm.StopSchedulePanel.Table).OneWay ();
            set.Bind (ScheduleButton).To (vm => vm.OpenScheduleCommand);
            // IsDirectionsModeOn drives the bottom panel height through BehaviorPanelHeightMode,
            // whose setter picks 252 or 186 points.
            set.Bind (this).For (t => t.BehaviorPanelHeightMode).To (vm => vm.IsDirectionsModeOn).OneWay ();
            set.Bind (StopNameLabel).To (vm => vm.AutoArrivalStop.DisplayNameWithStopCode).OneWay ();
            set.Bind(StopNameLabel).For(r => r.AccessibilityLabel).To(vm => vm.AutoArrivalStop.DisplayName).WithConversion(ConverterHolder.StringFormat, "Stop name is {0}");
            set.Bind (_arrivalsTableView).For (v => v.Hidden).To (vm => vm.IsDirectionsModeOn).OneWay();
            set.Bind (FromAddressPickButton).To (vm => vm.TripRequest.PickAddress).CommandParameter ("from");
            set.Bind (ToAddressPickButton).To(vm => vm.TripRequest.PickAddress).CommandParameter("to");
            set.Bind (BusOnOffButton).To (vm => vm.TripRequest.EnableDisableBusRouteOption);
            set.Bind (MetroOnOffButton).To(vm => vm.TripRequest.EnableDisableMetroRouteOption);
            // Selected is bound by name and two-way, so the on/off state of the transport toggles
            // flows both to and from the trip request.
            set.Bind (BusOnOffButton).For ("Selected").To (vm => vm.TripRequest.IsBusOptionEnabled).TwoWay ();
            set.Bind (MetroOnOffButton).For("Selected").To(vm => vm.TripRequest.IsMetroOptionEnabled).TwoWay();
            set.Bind (FromAddressPickButton).For("ButtonTitle").To(vm => vm.TripRequest.FromText);
            set.Bind(FromAddressPickButton).For(r => r.AccessibilityLabel).To(vm => vm.TripRequest.FromAccessibilityText);
            set.Bind (ToAddressPickButton).For ("ButtonTitle").To(vm => vm.TripRequest.ToText);
            set.Bind(ToAddressPickButton).For(r => r.AccessibilityLabel).To(vm => vm.TripRequest.ToAccessibilityText);
            set.Bind (_behavior).For (b => b.IsPanelExpanded).To (vm => vm.TripRequest.TripResultsVisible).OneWay ();
            set.Bind (_tripDetailsSource).To (vm => vm.TripSteps).OneWay ();
            set.Bind (_tripDetailsSource).For (s => s.SelectionChangedCommand).To (vm => vm.TripStepItemSelectedCommand).OneWay ();
            set.Bind (TripRelatedViews).For (v => v.Hidden).To (vm => vm.IsDirectionsModeOn).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (TripDetailsPanel).For (v => v.Hidden).To (vm => vm.TripRequest.TripDetailsVisible).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (TripPlannerRootPanel).For (v => v.Hidden).To (vm => vm.TripRequest.TripDetailsVisible).OneWay ();
            set.Bind (GetTicketsButton).To(vm => vm.TripRequest.GetTicketsCommand);
            set.Bind (GetTicketsButton).For (v => v.Hidden).To (vm => vm.TripRequest.IsQTicketingEnabled).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (CloseButton).To (vm => vm.CloseJourneyDetailsCommand);
            set.Bind (TrackItineraryInfoButton).To (vm => vm.ShowTrackItineraryInfoCommand);
            set.Bind (TrackItineraryInfoButton).For (v => v.Hidden).To (vm => vm.IsTrackItineraryOn).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind(TrackStopInfoButton).To(vm => vm.ShowTrackBusStopInfoCommand);
            set.Bind (TrackStopInfoButton).For (v => v.Hidden).To (vm => vm.IsTrackBusStopOn).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (TrackItineraryButton).To (vm => vm.TrackItineraryCommand);
            set.Bind (TrackItineraryView).For (v => v.Hidden).To (vm => vm.IsTrackItineraryVisible).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (TrackBusStopButton).To (vm => vm.TrackBusStopCommand);
            set.Bind (TrackBusStopButton).For (v => v.Hidden).To (vm => vm.IsTrackBusStopVisible).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (ItinerariesTableView).For (v => v.Hidden).To (vm => vm.TripRequest.TripResultsVisible).WithConversion (ConverterHolder.InvertBooleanConverter).OneWay ();
            set.Bind (BuildATripButton).For (v => v.Hidden).To (vm => vm.TripRequest.TripResultsVisible).OneWay ();
            set.Bind(BuildATripButton).For(v => v.Enabled).To(vm => vm.TripRequest.IsTripLoading).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            set.Bind (this).For (t => t.IsTripPlannerIndicatorActive).To (vm => vm.TripRequest.IsTripLoading).OneWay ();
            set.Bind (SwitchAddressButton).To (vm => vm.TripRequest.SwitchAddressesButton);
            set.Bind (BuildATripButton).To(vm => vm.TripRequest.FindItineraryCommand);
            set.Bind (_searchButton).To (vm => vm.OpenSearchPageCommand);
            set.Bind(_planTripButton).To(vm => vm.ToggleDirectionsMode);
            set.Bind(_planTripButton).For(v => v.AccessibilityLabel).To(vm => vm.IsDirectionsModeOn).WithConversion(ConverterHolder.TripPlanningModeAccessibleConverter).OneWay();
            set.Bind(FromToAddressBar).For(v => v.Hidden).To(vm => vm.TripRequest.TripDetailsVisible).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            set.Bind(FromAddressLabel).To(vm => vm.TripRequest.FromText);
            set.Bind(FromAddressLabel).For(v => v.AccessibilityLabel).To(vm => vm.TripRequest.FromText).WithConversion(ConverterHolder.StringFormat, "Departure: {0}");
            set.Bind(ToAddressLabel).To(vm => vm.TripRequest.ToText);
            set.Bind(ToAddressLabel).For(v => v.AccessibilityLabel).To(vm => vm.TripRequest.ToText).WithConversion(ConverterHolder.StringFormat, "Destination: {0}");
            // The navigation bar is hidden whenever trip details are visible.
            set.Bind(NavigationController).For(v => v.NavigationBarHidden).To(vm => vm.TripRequest.TripDetailsVisible).OneWay();
            set.Bind(this).For(t => t.TimePickerButtonTitle).To(vm => vm.TripRequest.TripTime).WithConversion(ConverterHolder.TimeToDepartureTextConverter).OneWay();
            set.Bind(this).For(v => v.IsStopLoadingIndicatorActive).To(vm => vm.IsStopLoading).OneWay();
            set.Apply ();

            ((MvxNotifyPropertyChanged)TypedViewModel).PropertyChanged += TypedViewModel_PropertyChanged;

            // StartUpdatingLocation may run before the user answers the permission prompt.
            // OnLocationAuthorizationChanged calls it again once when-in-use or always permission
            // is granted.
            if (CLLocationManager.LocationServicesEnabled)
            {
                _locationManager = new CLLocationManager();
                _locationManager.DesiredAccuracy = CLLocation.AccuracyBest;
                _locationManager.AuthorizationChanged += OnLocationAuthorizationChanged;
                _locationManager.LocationsUpdated += OnLocationUpdated;
                _locationManager.Failed += OnLocationError;

                _locationManager.RequestWhenInUseAuthorization();

                _locationManager.StartUpdatingLocation();
            }
        }

        private void ConfigureBranding()
        {
            // The metro toggle is hidden here, while its command and Selected bindings are still
            // applied in ViewDidLoad.
            MetroOnOffButton.Hidden = true;
        }

        /// <summary>
        /// Only the most recent fix in the batch is used. Fixes close to the stored user location
        /// are ignored, so small jitter neither updates the view model nor moves the proxy
        /// location.
        /// </summary>
        private void OnLocationUpdated(object sender, CLLocationsUpdatedEventArgs e)
        {
            if (e == null) return;
            var newGpsLocation = e.Locations.Last().ToCoordinates();
            if (!TypedViewModel.UserLocation.AreQuiteSimilarCoordinates(newGpsLocation))
            {
                Logger.LogTrace($@"U.L {newGpsLocation.Latitude},{newGpsLocation.Longitude}|{TypedViewModel.IsTrackingUserLocation}");
                TypedViewModel.UserLocation = newGpsLocation;
                // ReSharper disable once PossibleNullReferenceException
                if (TypedViewModel.IsTrackingUserLocation) _proxyLocationService.CurrentLocation = TypedViewModel.UserLocation;
            }
        }

        private void OnLocationAuthorizationChanged(object sender, CLAuthorizationChangedEventArgs e)
        {
            // NotDetermined asks for permission again, either granted status restarts updates, and
            // Denied or any other status does nothing.
            switch (e.Status)
            {
                case CLAuthorizationStatus.Denied:
                    break;
                case CLAuthorizationStatus.NotDetermined:
                    _locationManager.RequestWhenInUseAuthorization();
                    break;
                case CLAuthorizationStatus.AuthorizedWhenInUse:
                case CLAuthorizationStatus.AuthorizedAlways:
                    _locationManager.StartUpdatingLocation();
                    break;
                default:
                    break;
            }
        }

        private void OnLocationError(object sender, NSErrorEventArgs obj)
        {
            // Only the error code is logged; location updates are not stopped here.
            Logger.LogError($"Location failed with code: {obj.Error.Code}");
        }

        private bool _isTripPlannerIndicatorActive;

        /// <summary>
        /// Gets or sets a value indicating whether a trip planner request is in processing.
        /// </summary>
        /// <value><c>true</c> if is trip planner indicator active; otherwise, <c>false</c>.</value>
        public bool IsTripPlannerIndicatorActive 
        {
            get { return _isTripPlannerIndicatorActive; }
            set
            {
                _isTripPlannerIndicatorActive = value;
                // Bound to TripRequest.IsTripLoading, so the trip planner spinner animates exactly
                // while a trip request is loading.
                if (value)
                {
                    TripPlannerProgressIndicator.StartAnimating();
                }
                else
                {
                    TripPlannerProgressIndicator.StopAnimating();
                }
            }
        }


        private bool _isBottomPanelVisible;

        /// <summary>
        /// Gets or sets a value indicating whether the bottom panel is visible.
        /// </summary>
        /// <value><c>true</c> if is bottom panel visible; otherwise, <c>false</c>.</value>
        public bool IsBottomPanelVisible 
        {
            get { return _isBottomPanelVisible; }
            set
            {
                _isBottomPanelVisible = value;
                // The tab bar is hidden and stops taking touches while the bottom panel is
                // visible, and reappears when the panel is hidden.
                TabBar.Hidden = value;
                TabBar.UserInteractionEnabled = !value;

                // The null check lets this setter run before HandleExpanderPanel has created the
                // behaviour.
                if (_behavior != null)
                {
                    _behavior.IsPanelVisible = value;
                }
            }
        }

        /// <summary>
        /// Only the setter matters; the getter always returns true. Directions mode gives a
        /// 252-point panel, otherwise 55 + 65 + 60 + 6 = 186 points.
        /// </summary>
        public bool BehaviorPanelHeightMode
        {
            get { return true; }
            set
            {
                var panelHeight = value ? 252 : (55 + 65 + 60 + 6);
                _behavior.UpdatePanelHeight(panelHeight);
            }
        }

        /// <summary>
        /// Nullable so that a null from the bound HasAlerts path hides the button just as false
        /// does.
        /// </summary>
        public bool? AlertsButtonShown
        {
            get { return !AlertsButton.Hidden; }
            set { AlertsButton.Hidden = !(value ?? false); }
        }

        private bool _isDirectionsDialogVisible;

        public bool IsDirectionsDialogVisible 
        {
            get { return _isDirectionsDialogVisible; }
            set
            {
                _isDirectionsDialogVisible = value;
            }
        }

        /// <summary>
        /// Only the setter matters; the getter returns an empty string. The bound value is the
        /// converted trip time, prefixed with the trip request's time type title.
        /// </summary>
        public string TimePickerButtonTitle 
        {
            get { return string.Empty; }
            set
            {
                var title = TypedViewModel.TripRequest.TripTimeType.GetStringValue();
                var attributedString = new NSMutableAttributedString($"{title}: {value}", UIFont.SystemFontOfSize(17), Theme.TimePickerTitleGray);
                // The blue range covers the title plus the colon and space. Example: a
                // six-character title gives range (0, 8); the time text after it stays grey.
                var range = new NSRange(0, title.Length + 2);
                attributedString.AddAttribute(UIStringAttributeKey.ForegroundColor, Theme.TimePickerTitleBlue, range);
                TimePickerButton.SetAttributedTitle(attributedString, UIControlState.Normal);
            }
        }

        private bool _isStopLoadingIndicatorActive;

        /// <summary>
        /// Gets or sets a value indicating whether a stop is loading.
        /// </summary>
        /// <value><c>true</c> if is stop loading indicator active; otherwise, <c>false</c>.</value>
        public bool IsStopLoadingIndicatorActive
        {
            get { return _isStopLoadingIndicatorActive; }
            set
            {
                // Bound to IsStopLoading, so this spinner animates exactly while a stop is
                // loading.
                _isStopLoadingIndicatorActive = value;
                if (value)
                {
                    StopLoadingIndicator.StartAnimating();
                }
                else
                {
                    StopLoadingIndicator.StopAnimating();
                }
            }
        }

        /// <summary>
        /// Builds the arrivals table in code and gives every table its source. The sources must
        /// exist before ViewDidLoad's binding set binds to them.
        /// </summary>
        private void ConfigureTableViews()
        {
            _arrivalsTableView = new UITableView();
            _arrivalsSource = new ArrivalsTableSource(_arrivalsTableView);
            _arrivalsTableView.TranslatesAutoresizingMaskIntoConstraints = false;
            // Automatic row height with a 60-point estimate; CurrentRoutes still assumes 60 points
            // per row when it sizes the table.
            _arrivalsTableView.RowHeight = UITableView.AutomaticDimension;
            _arrivalsTableView.EstimatedRowHeight = _arrivalCellHeight;
            _arrivalsTableView.Source = _arrivalsSource;
            _arrivalsTableView.AllowsSelection = true;
            _arrivalsTableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
            _arrivalsTableView.BackgroundColor = UIColor.Clear;
            _arrivalsTableView.BackgroundView = new UIView();
            // The arrivals column is hidden from VoiceOver.
            _arrivalsTableView.AccessibilityElementsHidden = true;
            
            _arrivalsTableView.DisableButtonTapLag();

            // Inserted below the bottom panel so the panel draws over the arrivals table where
            // they overlap.
            View.InsertSubviewBelow(_arrivalsTableView, BottomPanelView);

            // The table starts 8 points below the top layout guide and hugs the left edge; its
            // height comes from the bottom constraint set in CurrentRoutes.
            var topConstraint = NSLayoutConstraint.Create(_arrivalsTableView, NSLayoutAttribute.Top, NSLayoutRelation.Equal, TopLayoutGuide, NSLayoutAttribute.Bottom, 1, 8);
            View.AddConstraint(topConstraint);
            View.AddConstraints(
                _arrivalsTableView.AtLeftOf(View),
                _arrivalsTableView.Width().EqualTo(_arrivalCellHeight)
            );

            _upcomingArrivalsSource = new UpcomingArrivalsSource(UpcomingArrivalsCollectionView);
            UpcomingArrivalsCollectionView.Source = _upcomingArrivalsSource;


            // Schedule table inside the route info panel. An empty footer view stops separator
            // lines from being drawn under the last real row.
            _scheduleTableView = new UITableView
            {
                TranslatesAutoresizingMaskIntoConstraints = false,
                EstimatedRowHeight = 20,
                RowHeight = UITableView.AutomaticDimension,
                AllowsSelection = false,
                BackgroundView = new UIView(),
                SeparatorStyle = UITableViewCellSeparatorStyle.SingleLine,
                SeparatorInset = new UIEdgeInsets(0, 0, 0, 0),
                BackgroundColor = UIColor.White,
                TableFooterView = new UIView()
            };

            RouteInfoPanel.Add(_scheduleTableView);

            // The constraint below the arrivals collection has priority 750, so when the panel is
            // too short for every constraint, that spacing gives way and the required side and
            // bottom edges hold.
            RouteInfoPanel.AddConstraints(
                _scheduleTableView.AtLeftOf(RouteInfoPanel),
                _scheduleTableView.AtRightOf(RouteInfoPanel),
                _scheduleTableView.Below(UpcomingArrivalsCollectionView,4).SetPriority(750),
                _scheduleTableView.AtBottomOf(RouteInfoPanel)
            );

            // The schedule source gets the shared minutes source, and the journeys source below
            // gets the shared legs source.
            _upcomingScheduleSource = new UpcomingScheduleSource(_scheduleTableView, _upcomingScheduleMinutesSource);
            _scheduleTableView.Source = _upcomingScheduleSource;

            _tripsSource = new TripJourneysSource(ItinerariesTableView, _journeyLegsCollectionSource);
            ItinerariesTableView.Source = _tripsSource;
            ItinerariesTableView.TranslatesAutoresizingMaskIntoConstraints = false;
            ItinerariesTableView.EstimatedRowHeight = 60;
            ItinerariesTableView.RowHeight = UITableView.AutomaticDimension;

            _tripDetailsSource = new TripDetailsSource(TripDetailsTableView);
            TripDetailsTableView.Source = _tripDetailsSource;
            TripDetailsTableView.TranslatesAutoresizingMaskIntoConstraints = false;
            TripDetailsTableView.EstimatedRowHeight = 60;
            TripDetailsTableView.RowHeight = UITableView.AutomaticDimension;
        }

        /// <summary>
        /// The camera starts at Branding.DefaultLocation with Constants.DefaultMapZoom; a zero
        /// frame is used because Auto Layout sizes the map.
        /// </summary>
        private void ConfigureMapView()
        {
            var camera = CameraPosition.FromCamera(Branding.DefaultLocation.Latitude, Branding.DefaultLocation.Longitude, Constants.DefaultMapZoom);
            _map = MapView.FromCamera(CGRect.Empty, camera);

            _map.TranslatesAutoresizingMaskIntoConstraints = false;
            _map.Settings.CompassButton = false;
            _map.Settings.RotateGestures = false;
            _map.Settings.MyLocationButton = false;
            _map.MyLocationEnabled = true;
            // Styling comes from map_style.json in the main bundle; the second argument is the
            // optional error output, passed as null.
            _map.MapStyle = MapStyle.FromUrl(NSBundle.MainBundle.GetUrlForResource("map_style", "json"), null);
            _map.CameraPositionIdle += _map_CameraPositionIdle;
            _map.InfoTapped += OnMapInfoTapped;
            // Delegate.Combine keeps any handler already set and adds OnMarkerTapped. For a
            // delegate that returns a value, a combined call returns the result of the last
            // handler, here OnMarkerTapped.
            _map.TappedMarker = (GMSTappedMarker) Delegate.Combine(_map.TappedMarker, new GMSTappedMarker(OnMarkerTapped));
            _map.DidTapMyLocationButton = OnDidTapMyLocationButton;

            // Index 0 puts the map behind every other subview.
            View.InsertSubview(_map, 0);

            var topConstraint = NSLayoutConstraint.Create(_map, NSLayoutAttribute.Top, NSLayoutRelation.Equal, TopLayoutGuide, NSLayoutAttribute.Bottom, 1f, 0);
            View.AddConstraint(topConstraint);
            // The map fills the width and ends above the tab bar, using the tab bar height as read
            // at this moment.
            View.AddConstraints(
                _map.AtLeftOf(View),
                _map.WithSameWidth(View),
                _map.AtBottomOfSafeArea(View, TabBar.Frame.Height)
            );

            // The view model is told the map is ready only after it exists; the long-press handler
            // is attached right after.
            TypedViewModel.OnMapReady();
            _map.CoordinateLongPressed += MapOnCoordinateLongPressed;
        }

        /// <summary>
        /// Creates the navigation bar buttons, sets up tab bar images and the trip planner
        /// controls, and finally builds the draggable panel behaviour.
        /// </summary>
        private void ConfigureOtherViews()
        {
            _searchButton = new UIBarButtonItem(UIBarButtonSystemItem.Search);
            _planTripButton = new UIBarButtonItem(UIImage.FromBundle("bar_trip_plan.png"), UIBarButtonItemStyle.Plain, null);
            this.AddLogo();

            NavigationItem.SetRightBarButtonItems(new[] { _planTripButton, _searchButton }, true);

            // Items are picked by index, but TabBarItemSelectedAsync switches on each item's Tag.
            // Index 2 starts selected; tags 1, 2 and 4 open pages, and tag 3 is reselected
            // afterwards.
            TabBar.SelectedItem = TabBar.Items[2];
            TabBar.ItemSelected += async (sender, e) => await TabBarItemSelectedAsync(e);
            TabBar.Items[0].Image = UIImage.FromBundle("toolbar/menu.png");
            TabBar.Items[1].Image = UIImage.FromBundle("toolbar/stops.png");
            TabBar.Items[2].Image = UIImage.FromBundle("toolbar/map.png");
            TabBar.Items[3].Image = UIImage.FromBundle("toolbar/bus.png");

            // VoiceOver reads the buttons panel's children as a group.
            ButtonsPanel.ShouldGroupAccessibilityChildren = true;
            FromAddressPickButton.SetImage(UIImage.FromBundle("addresspick a.png").ImageWithRenderingMode(UIImageRenderingMode.AlwaysOriginal), UIControlState.Normal);
            FromAddressPickButton.TitleLabel.AdjustsFontSizeToFitWidth = true;
            // A minimum scale factor of 0.01 lets long address titles shrink almost without limit
            // to fit the button width.
            FromAddressPickButton.TitleLabel.MinimumScaleFactor = 0.01f;
            FromAddressPickButton.TitleLabel.LineBreakMode = UILineBreakMode.WordWrap;
            FromAddressPickButton.TitleLabel.TextAlignment = UITextAlignment.Left;
            FromAddressPickButton.TitleEdgeInsets = new UIEdgeInsets(0, 12, 0, 0);
            FromAddressPickButton.HorizontalAlignment = UIControlContentHorizontalAlignment.Left;

            ToAddressPickButton.SetImage(UIImage.FromBundle("addresspick b.png").ImageWithRenderingMode(UIImageRenderingMode.AlwaysOriginal), UIControlState.Normal);
            ToAddressPickButton.TitleLabel.AdjustsFontSizeToFitWidth = true;
            ToAddressPickButton.TitleLabel.MinimumScaleFactor = 0.01f;
            ToAddressPickButton.TitleEdgeInsets = new UIEdgeInsets(0, 12, 0, 0);
            ToAddressPickButton.TitleLabel.LineBreakMode = UILineBreakMode.WordWrap;
            ToAddressPickButton.TitleLabel.TextAlignment = UITextAlignment.Left;
            ToAddressPickButton.HorizontalAlignment = UIControlContentHorizontalAlignment.Left;

            TimePickerButton.TitleEdgeInsets = new UIEdgeInsets(0, 8, 0, 0);
            TimePickerButton.ImageEdgeInsets = new UIEdgeInsets(0, 0, 0, 11);
            TimePickerButton.TouchUpInside += OnTimePickerButtonTouchUpInside;

            // Runs last, so _behavior exists before ViewDidLoad applies its bindings.
            HandleExpanderPanel();
        }

        /// <summary>
        /// Wires the draggable bottom panel: the behaviour resizes BottomPanelView through
        /// BottomPanelHeightConstraint and reports four states, closed, collapsed, expanded and
        /// opened, through the callbacks set below.
        /// </summary>
        private void HandleExpanderPanel()
        {
            _behavior = new DraggableViewBehavior(BottomPanelView, DragHandler, BottomPanelHeightConstraint);

            // Temporary set to the zero value to hide the panel during first initialization
            BottomPanelHeightConstraint.Constant = 0;

            // On close the journey details are closed first. If trip details are still visible the
            // panel is shown again; otherwise map padding and arrow icons reset, then directions
            // mode is left when it is on and may be toggled, or journey lines are cleared when the
            // route info panel may hide.
            _behavior.PanelClosed = async () => {
                await TypedViewModel.CloseJourneyDetailsByPanelCommand.ExecuteAsync();
                if (TypedViewModel.TripRequest.TripDetailsVisible)
                {
                    IsBottomPanelVisible = true;
                }
                else
                {
                    UpdateMapPadding();
                    BottomPanelDragHandle.Hidden = true;
                    DownArrowImage.Hidden = true;
                    ArrowsImage.Hidden = false;

                    if (TypedViewModel.IsDirectionsModeOn && TypedViewModel.ToggleDirectionsMode.CanExecute())
                    {
                        TypedViewModel.ToggleDirectionsMode.Execute();
                    }
                    else if (TypedViewModel.CouldHideRouteInfoPanel())
                    {
                        // Workaround to do not clear the map in trip planning mode.
                        // From some reason if user toggles between trip planner and arrival tabs quickly an arrivals map could be changed to empty
                        ClearJourneyPolylines();
                    }
                }
            };
            // Collapsing resets the arrows and closes the trip results list whenever the view
            // model allows it.
            _behavior.PanelCollapsed = () => {
                UpdateMapPadding();
                DownArrowImage.Hidden = true;
                ArrowsImage.Hidden = false;

                if (TypedViewModel.CloseTripResultsCommand.CanExecute())
                    TypedViewModel.CloseTripResultsCommand.Execute();
            };
            // Expanded shows the down arrow in place of the double arrows.
            _behavior.PanelExpanded = () => {
                UpdateMapPadding();
                ArrowsImage.Hidden = true;
                DownArrowImage.Hidden = false;
            };
            // Opened shows the double arrows again and brings back the drag handle that closing
            // hid.
            _behavior.PanelOpened = () => {
                UpdateMapPadding();
                DownArrowImage.Hidden = true;
                ArrowsImage.Hidden = false;

                BottomPanelDragHandle.Hidden = false;
            };
        }

        /// <summary>
        /// Keeps map overlays and the logo clear of the bottom panel by padding the map's bottom
        /// edge by the panel's current height.
        /// </summary>
        private void UpdateMapPadding()
        {
            var bottomSpace = 0;
            if (_behavior.IsPanelVisible)
            {
                // Example: a visible, expanded panel of 300 points gives 300 - 80 = 220 points of
                // padding; a hidden panel leaves 0.
                bottomSpace = _behavior.IsPanelExpanded ? _behavior.BottomPanelExpandedHeight : _behavior.BottomPanelHeight;

                // This is to compensate bottom shadow to put logo above shadow
                bottomSpace -= 80;
            }

            _map.Padding = new UIEdgeInsets(0, 0, bottomSpace, 0);

            if (_mapTilerLogoView != null)
                _mapTilerLogoView.Hidden = _behavior.IsPanelVisible;
        }

        /// <summary>
        /// Handles tab taps by Tag: 1 opens the additional page when its command can run, 2 opens
        /// recent stops, 4 opens nearby arrivals. Any other tag opens nothing, but the delayed
        /// reset below still runs.
        /// </summary>
        private async Task TabBarItemSelectedAsync(UITabBarItemEventArgs eventArgs)
        {
            switch (eventArgs.Item.Tag)
            {
                // Filters\Settings
                case 1:
                    if (TypedViewModel.OpenAdditionalPageCommand.CanExecute())
                        TypedViewModel.OpenAdditionalPageCommand.Execute();
                    
                    break;

                // Recent Stops
                case 2:
                    await MenuHelper.OpenRecentStopsPage();
                    break;

                // Nearby Arrivals
                case 4:
                    await MenuHelper.OpenNearbyArrivalsPage();
                    break;
            }

            //after defferend time, reset tab selected item with if bottom bar is hiding, because bottom tab 'Arrivals map' will be hiden after redirect
            await Task.Delay(200).ContinueWith(t =>
            {
                // The continuation after Task.Delay may run off the main thread, so the tab
                // selection change is posted back to the main thread.
                BeginInvokeOnMainThread(() =>
                {
                    //Added following line to hack MvvmCross tab bar behavior which navigates to first tab after returning back
                    TabBar.SelectedItem = TabBar.Items.Where(i => i.Tag == 3).FirstOrDefault();
                });
            });
        }
        
        /// <summary>
        /// Returning true stops the map SDK's own my-location handling; the view model's
        /// ShowMyLocation command handles the tap instead.
        /// </summary>
        private bool OnDidTapMyLocationButton(MapView mapView)
        {
            if (TypedViewModel.ShowMyLocation.CanExecute())
                TypedViewModel.ShowMyLocation.Execute();
            return true;
        }

        private void OnTimePickerButtonTouchUpInside(object sender, EventArgs e)
        {
            // The popover presentation source view is set to the time picker button before the
            // picker is shown, so a popover presentation can anchor to the button.
            var sourceProvider = Mvx.IoCProvider.Resolve<IMvxPopoverPresentationSourceProvider>();
            sourceProvider.SourceView = TimePickerButton;
            InvokeOnMainThread(async () =>
            {
                await TypedViewModel.ShowTripTimePicker();
            });
        }

        /// <summary>
        /// Reacts to view model changes that bindings cannot express: route labels on route or
        /// direction change, the direction dialog, and VoiceOver announcements and focus moves when
        /// trip planning mode toggles.
        /// </summary>
        private void TypedViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HomeViewModel.SelectedRoute) || e.PropertyName == nameof(HomeViewModel.SelectedDirection))
            {
                UpdateRouteNameInBottomPanel();
            }

            if (e.PropertyName == "ShowSelectDirectionsDialog")
            {
                // Run without awaiting; ShowHideDirectionsDialog checks the flag itself, so a
                // change to false does nothing.
                ShowHideDirectionsDialog().NoWarning();
            }

            if (e.PropertyName == nameof(HomeViewModel.IsDirectionsModeOn))
            {
                // VoiceOver announces the new mode, then focus moves to the time picker when
                // planning starts or to the search button when it ends.
                var directionsModeStateToSpeak = TypedViewModel.IsDirectionsModeOn ? "Trip planner on" : "Trip planner off";
                UIAccessibility.PostNotification(UIAccessibilityPostNotification.Announcement, new NSString(directionsModeStateToSpeak));
                if (TypedViewModel.IsDirectionsModeOn)
                {
                    UIAccessibility.PostNotification(UIAccessibilityPostNotification.ScreenChanged, TimePickerButton);
                }
                else
                {
                    UIAccessibility.PostNotification(UIAccessibilityPostNotification.ScreenChanged, _searchButton);
                }
            }
        }

        private void UpdateRouteNameInBottomPanel()
        {
            // Both a route and a direction are needed; if either is missing, both labels are
            // blanked.
            if (TypedViewModel.SelectedRoute != null && TypedViewModel.SelectedDirection != null)
            {
                var routeFullName = $"{TypedViewModel.SelectedRoute.Name} {TypedViewModel.SelectedRoute.NameLong}";
                RouteNameLabel.Text = routeFullName;
                RouteNameLabel.AccessibilityLabel = "Viewing arrivals details for " + routeFullName;
                RouteInfoLabel.Text = TypedViewModel.SelectedDirection.ShortTitle;
                RouteInfoLabel.AccessibilityLabel = "Viewing arrivals short title is " + TypedViewModel.SelectedDirection.ShortTitle;
            }
            else
            {
                RouteNameLabel.Text = string.Empty;
                RouteInfoLabel.Text = string.Empty;
            }
        }

        private void _map_CameraPositionIdle(object sender, GMSCameraEventArgs e)
        {
            // _cameraMovedProgrammatically is set by MoveCamera and cleared by the first idle event
            // that follows. Any idle event without the flag counts as a user pan and turns
            // user-location tracking off. An idle event after a programmatic move turns tracking
            // back on.
            var isManuallyMoved = !_cameraMovedProgrammatically;
            if (_cameraMovedProgrammatically) _cameraMovedProgrammatically = false;

            // Camera target converted to the shared Coordinates type for the view model and the
            // proxy location.
            var newCameraPosition = e.Position.Target.ToCoordinates();

            if (_areaCircle != null)
            {
                _areaCircle.Position = e.Position.Target;
            }
            else
            {
                _areaCircle = Circle.FromPosition(e.Position.Target, 500);
                _areaCircle.StrokeColor = Theme.AreaCircleStrokeColor;
                _areaCircle.StrokeWidth = 1;
                _areaCircle.Map = _map;
            }

            if (isManuallyMoved)
            {
                TypedViewModel.IsTrackingUserLocation = false;
            }
            else
            {
                TypedViewModel.IsTrackingUserLocation = true;
            }

            // Target and zoom are pushed to the bindings and the proxy location on every idle
            // event, whether the move came from the user or from code.
            UpdateCurrentPositionAndZoom(newCameraPosition, e.Position.Zoom);
        }

        /// <summary>
        /// A long press picks a trip endpoint. In directions mode it is ignored while a trip loads
        /// or results or details are shown. Outside that mode it first switches planning on and
        /// sets ToggleDirectionsModeIfCanceled, then passes the coordinate to ChooseFromTo.
        /// </summary>
        private void MapOnCoordinateLongPressed(object sender, GMSCoordEventArgs e)
        {
            if (TypedViewModel.IsDirectionsModeOn)
            {
                if (TypedViewModel.TripRequest.IsTripLoading || TypedViewModel.TripRequest.TripDetailsVisible || TypedViewModel.TripRequest.TripResultsVisible)
                    return;
            }

            if (!TypedViewModel.IsDirectionsModeOn && TypedViewModel.ToggleDirectionsMode.CanExecute())
            {
                TypedViewModel.ToggleDirectionsModeIfCanceled = true;
                TypedViewModel.ToggleDirectionsMode.Execute();
            }

            var coordinates = e.Coordinate.ToCoordinates();
            if (TypedViewModel.TripRequest.ChooseFromTo.CanExecute(coordinates))
                TypedViewModel.TripRequest.ChooseFromTo.Execute(coordinates);
        }

        /// <summary>
        /// Subscribes each handler once. Messages that only move VoiceOver focus use
        /// SubscribeOnMainThread; the handlers subscribed with Subscribe run on the publishing
        /// thread, and several of them post their UI work to the main thread.
        /// </summary>
        private void SubscribeToMessages()
        {
            if (_displayRouteMessageToken == null)
                _displayRouteMessageToken = MessengerService.Subscribe<DisplayRouteMessage>(OnDisplayRouteMessage);

            if (_routesNearbyUpdatedToken == null)
                _routesNearbyUpdatedToken = MessengerService.Subscribe<RoutesNearbyUpdatedMessage>(OnRoutesNearbyUpdatedMessage);

            if (_displayBusMessageToken == null)
                _displayBusMessageToken = MessengerService.Subscribe<DisplayBusMessage>(OnDisplayBusMessage);

            if (_displayItineraryMessageToken == null)
                _displayItineraryMessageToken = MessengerService.Subscribe<DisplayItineraryMessage>(OnDisplayItineraryMessage);

            if (_displayStopMessageToken == null)
                _displayStopMessageToken = MessengerService.Subscribe<DisplayStopMessage>(OnDisplayStopMessage);

            if (_moveCameraMessageToken == null)
                _moveCameraMessageToken = MessengerService.Subscribe<MoveCameraMessage>(OnMoveCameraMessage);

            if (_markerOnMapMessageToken == null)
                _markerOnMapMessageToken = MessengerService.Subscribe<ShowMarkerOnMapMessage>(OnShowMarkerOnMapMessage);

            if (_selectPlaceToken == null)
                _selectPlaceToken = MessengerService.SubscribeOnMainThread<SelectPlaceMessage>(OnSelectPlaceMessageReceived);

            if (_showJourneyMessageToken == null)
                _showJourneyMessageToken = MessengerService.SubscribeOnMainThread<ShowJourneyMessage>(OnShowJourneyMessage);

            if (_itineraryTrackingMessageToken == null)
                _itineraryTrackingMessageToken = MessengerService.Subscribe<ItineraryTrackingUpdatedMessage>(OnItineraryTrackingUpdatedMessage);

            if (_displayFareCardsMessageToken == null)
                _displayFareCardsMessageToken = MessengerService.Subscribe<DisplayFareCardsMessage>(OnDisplayFareCardsMessage);
        }

        /// <summary>
        /// The message's content is not read; the announcement comes from the view model's
        /// IsTrackItineraryOn, and focus moves to the trip details only when tracking is on.
        /// </summary>
        private void OnItineraryTrackingUpdatedMessage(ItineraryTrackingUpdatedMessage obj)
        {
            var state = TypedViewModel.IsTrackItineraryOn ? "Track itinerary on" : "Track itinerary off";
            UIAccessibility.PostNotification(UIAccessibilityPostNotification.Announcement, new NSString(state));
            if (TypedViewModel.IsTrackItineraryOn)
            {
                UIAccessibility.PostNotification(UIAccessibilityPostNotification.LayoutChanged, TripDetailsTableView);
            }
        }

        private void OnShowJourneyMessage(ShowJourneyMessage obj)
        {
            UIAccessibility.PostNotification(UIAccessibilityPostNotification.LayoutChanged, ItinerariesTableView);
        }

        private void OnSelectPlaceMessageReceived(SelectPlaceMessage message)
        {
            UIAccessibility.PostNotification(UIAccessibilityPostNotification.ScreenChanged, BuildATripButton);
        }

        private void OnRoutesNearbyUpdatedMessage(RoutesNearbyUpdatedMessage message)
        {
            BeginInvokeOnMainThread(() =>
                                    {
                                        // A count of zero removes the badge; five shows "5" on the
                                        // fourth tab item.
                                        var isZero = message.RoutesCount == 0;
                                        TabBar.Items[3].BadgeValue = isZero ? null : message.RoutesCount.ToString();
                                    });
        }

        private void OnMoveCameraMessage(MoveCameraMessage obj)
        {
            // Any part the message leaves null keeps the camera's current value, so a message with
            // only a zoom zooms in place. The move is never animated.
            MoveCamera(obj.Center?.Latitude ?? _map.Camera.Target.Latitude,
                       obj.Center?.Longitude ?? _map.Camera.Target.Longitude,
                       animate: false,
                       zoom: obj.Zoom ?? _map.Camera.Zoom);
        }

        /// <summary>
        /// Each dot is detached from the map before the list is emptied.
        /// </summary>
        private void ClearStopDots()
        {
            _stopDots.ForEach(m => { m.Map = null; });
            _stopDots.Clear();
        }

        /// <summary>
        /// Runs synchronously on the main thread. Old dots are cleared first, so a null or empty
        /// stop list just removes every dot. Null stops are skipped, and each dot keeps its stop id
        /// in Snippet for OnMarkerTapped.
        /// </summary>
        private void OnDisplayStopMessage(DisplayStopMessage message)
        {
            InvokeOnMainThread(() =>
                               {
                                   ClearStopDots();

                                   if (message?.Stops == null || !message.Stops.Any())
                                       return;

                                   var image = UIImage.FromBundle("bus_stop.png");

                                   var markers = message.Stops
                                       .Where(r => r != null)
                                       .ToList()
                                       .Select(stop =>
                                               {
                                                   var marker = Marker.FromPosition(new CLLocationCoordinate2D(stop.Lat, stop.Lon));
                                                   marker.Icon = image;
                                                   // Stop dots draw at z-index 10, below route
                                                   // polylines at 19, route markers at 20 and vehicles
                                                   // at 100.
                                                   marker.ZIndex = 10;
                                                   marker.GroundAnchor = _anchorMedium;
                                                   marker.Tappable = true;
                                                   marker.Snippet = stop.StopId;
                                                   return marker;
                                               })
                                       .ToList();

                                   markers.ForEach(m => { m.Map = _map; });
                                   _stopDots.AddRange(markers);
                               });
        }

        /// <summary>
        /// Toggles selection of the tapped marker, then branches on which list holds it: route stop
        /// markers get highlighted and update direction data, stop dots open the direction picker,
        /// and fare-card markers get a title-and-snippet info window.
        /// </summary>
        private bool OnMarkerTapped(MapView map, Marker marker)
        {
            if (marker != null)
            {
                if (marker == _map.SelectedMarker)
                {
                    _map.SelectedMarker = null;
                }
                else
                {
                    _map.SelectedMarker = marker;
                }


                if (_routeMarkers.Any(m => m.Handle == marker.Handle))
                {
                    // Index 0 is the normal station icon and index 1 the highlighted one, matching
                    // their use when a route is drawn. A null route type falls back to "Bus".
                    // SelectedRoute must be set while route markers are shown.
                    var icons = IconsHelper.GetStationIcons((TypedViewModel.SelectedRoute.RouteType ?? "Bus"));

                    // A different previously highlighted stop is reset to the normal icon and
                    // released before the tapped one takes over.
                    if (_selectedStopMarker != null && _selectedStopMarker.Handle != marker.Handle)
                    {
                        _map.SelectedMarker = null;
                        _selectedStopMarker.Icon = icons[0];
                        _selectedStopMarker = null;
                    }

                    marker.Icon = icons[1];
                    _map.SelectedMarker = marker;
                    _selectedStopMarker = marker;


                    if (_routeMarkersToStopMapping.ContainsKey(marker.Handle))
                    {
                        // The stop id found for the native handle updates the direction
                        // information shown for that stop.
                        var stopId = _routeMarkersToStopMapping[marker.Handle];

                        TypedViewModel.UpdateDirectionInformationForStop(stopId);
                    }
                }
                else if (_stopDots.Any(m => m.Handle == marker.Handle))
                {
                    // The picker command is started on the thread pool and not awaited. Returning
                    // false, unlike the other branches, leaves the tap to the map SDK's default
                    // handling.
                    if (TypedViewModel.ShowStopDirectionPickerCommand.CanExecute())
                        Task.Run(async () => await TypedViewModel.ShowStopDirectionPickerCommand.ExecuteAsync(marker.Snippet));
                    return false;
                }
                else if (_fareCardMarkers.Any(m => m.Handle == marker.Handle))
                {
                    // The selection and any custom info window are cleared first. The content
                    // factory then builds each window from the shown marker's own title and
                    // snippet, and the marker is reselected so its window is built from those.
                    _map.SelectedMarker = null;
                    _map.MarkerInfoWindow = null;

                    _map.MarkerInfoContents = (currentMap, currentMarker) =>
                    {
                        return InfoWindowView.Create(currentMarker.Title, currentMarker.Snippet);
                    };
                    _map.SelectedMarker = marker;
                }
            }

            // Return true to not move the camera
            return true;
        }

        /// <summary>
        /// Draws a route in two posted blocks: the first builds a path per direction variant and
        /// one marker per distinct stop, the second clears the previous route and attaches the new
        /// polylines and markers.
        /// </summary>
        private void OnDisplayRouteMessage(DisplayRouteMessage message)
        {
            // Station icons are picked from the route type before any block is posted.
            var stationIcons = IconsHelper.GetStationIcons(message.RouteType);

            BeginInvokeOnMainThread(() =>
                                    {
                                        var geoPaths = new Dictionary<string, MutablePath>();
                                        var markers = new Dictionary<string, Marker>();
                                        var autoArrivalStop = TypedViewModel.AutoArrivalStop;
                                        Marker autoSelectedMarker = null;

                                        // With no direction variants, no paths are built, so the
                                        // inner block still clears the old route and draws
                                        // nothing.
                                        if (message.DirectionVariants != null)
                                        {
                                            foreach (var directionVariant in message.DirectionVariants)
                                            {
                                                var geoPath = new MutablePath();
                                                directionVariant.Shape.Points.ForEach(p => geoPath.AddLatLon(p.Lat, p.Lon));
                                                // Each DirectionVariantId must be distinct, because
                                                // Dictionary.Add throws on a repeated key.
                                                geoPaths.Add(directionVariant.DirectionVariantId, geoPath);

                                                foreach (var s in directionVariant.Stops)
                                                {
                                                    var stopId = s?.Stop?.StopId;
                                                    // Stops shared by several direction variants get one
                                                    // marker; the first occurrence wins.
                                                    if (!markers.ContainsKey(stopId))
                                                    {
                                                        // The stop matching the view model's AutoArrivalStop
                                                        // gets the highlighted icon and is remembered for
                                                        // selection.
                                                        var isStopAutoSelected = autoArrivalStop?.StopId == stopId;

                                                        var marker = Marker.FromPosition(new CLLocationCoordinate2D(s.Stop.Lat, s.Stop.Lon));
                                                        marker.ZIndex = 20;
                                                        marker.Title = s.Stop.DisplayName;
                                                        marker.Icon = isStopAutoSelected ? stationIcons[1] : stationIcons[0];

                                                        markers.Add(stopId, marker);
                                                        if (isStopAutoSelected)
                                                        {
                                                            autoSelectedMarker = marker;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        BeginInvokeOnMainThread(() =>
                                                                {
                                                                    ClearRouteMarkers();
                                                                    // Polylines and markers are attached only when at
                                                                    // least one path was built.
                                                                    if (geoPaths.Count > 0)
                                                                    {
                                                                        // A hex colour string such as FF0000 parses to
                                                                        // 16711680 for UIColorExtensions.FromHex; anything
                                                                        // that does not parse as hex uses
                                                                        // Theme.RoutePolylineColor.
                                                                        var routePolylineColor = int.TryParse(message.RouteColor, NumberStyles.HexNumber, Constants.DefaultCulture, out var routeColor) ? UIColorExtensions.FromHex(routeColor) : Theme.RoutePolylineColor;
                                                                        foreach (var keyValuePair in geoPaths)
                                                                        {
                                                                            var polyline = Polyline.FromPath(keyValuePair.Value);
                                                                            polyline.StrokeColor = routePolylineColor;
                                                                            polyline.StrokeWidth = 5;
                                                                            polyline.ZIndex = 19;
                                                                            polyline.Tappable = false;
                                                                            polyline.Map = _map;
                                                                            _routePolylines.Add(keyValuePair.Key, polyline);
                                                                        }

                                                                        foreach (var item in markers)
                                                                        {
                                                                            var marker = item.Value;
                                                                            var markerStopId = item.Key;

                                                                            _routeMarkers.Add(marker);

                                                                            // The handle-to-stop entry is added only when
                                                                            // absent, since Add would throw on a repeated
                                                                            // handle.
                                                                            if (!_routeMarkersToStopMapping.ContainsKey(marker.Handle))
                                                                            {
                                                                                _routeMarkersToStopMapping.Add(marker.Handle, markerStopId);
                                                                            }

                                                                            marker.Map = _map;
                                                                            marker.GroundAnchor = _anchorMedium;
                                                                            // The auto-selected stop becomes both the
                                                                            // highlighted marker and the map's selected marker.
                                                                            if (marker == autoSelectedMarker)
                                                                            {
                                                                                _selectedStopMarker = marker;
                                                                                _map.SelectedMarker = marker;
                                                                            }
                                                                        }
                                                                    }
                                                                });
                                    });
        }

        /// <summary>
        /// Removes the current route's polylines and stop markers from the map and empties every
        /// collection that tracks them, including the handle-to-stop map, so old handles no longer
        /// resolve to stops.
        /// </summary>
        private void ClearRouteMarkers()
        {
            foreach (var routePolyline in _routePolylines)
            {
                routePolyline.Value.Map = null;
            }
            _routePolylines.Clear();

            _routeMarkers.ForEach(m => m.Map = null);
            _routeMarkers.Clear();
            _routeMarkersToStopMapping.Clear();
        }

        /// <summary>
        /// Keeps one marker per vehicle trip in step with the latest message, posted to the main
        /// thread. Known trips glide to their new position, new trips get fresh markers, and trips
        /// missing from the message lose theirs.
        /// </summary>
        private void OnDisplayBusMessage(DisplayBusMessage obj)
        {
            BeginInvokeOnMainThread(() =>
            {
                var vehicles = obj.VehiclesOnDirection?.Vehicles;
                var newBusMarkers = new List<Marker>();

                var existingTrips = new List<string>();
                if (vehicles != null)
                {
                    // A null vehicle list leaves existingTrips empty, so every existing bus marker
                    // is removed below.
                    existingTrips = vehicles.Select(v => v.Trip.TripId).ToList();
                    foreach (var vehicle in vehicles)
                    {
                        // Example: a real-time, current trip with angle 90 gives "green_right",
                        // loading bus_green_right.png; angle 200 gives "_left"; a trip that is not
                        // real-time and has no angle gives bus_grey.png.
                        var suffix = ((vehicle.Trip.IsRealTime && !vehicle.Trip.IsPreviousTrip) ? "green" : "grey") + (!vehicle.Angle.HasValue ? string.Empty : (vehicle.SafeAngle <= 180 ? "_right" : "_left"));

                        if (!_busMarkers.TryGetValue(vehicle.Trip.TripId, out Marker marker))
                        {
                            marker = Marker.FromPosition(new CLLocationCoordinate2D(vehicle.Lat, vehicle.Lon));
                            // New markers anchor slightly below the icon's centre and draw above
                            // every other overlay at z-index 100.
                            marker.GroundAnchor = new CGPoint(0.5f, 0.65f);
                            marker.Rotation = vehicle.MapAngle;
                            marker.ZIndex = 100;
                            newBusMarkers.Add(marker);
                            _busMarkers.Add(vehicle.Trip.TripId, marker);
                        }
                        else
                        {
                            marker.Rotation = vehicle.MapAngle;
                            // The position change runs inside a Core Animation transaction with a
                            // 5-second duration, so known vehicles slide to their new position.
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = 5;

                            // ReSharper disable once UseObjectOrCollectionInitializer
                            marker.Position = new CLLocationCoordinate2D(vehicle.Lat, vehicle.Lon);
                            CATransaction.Commit();
                        }

                        // The title falls back from vehicle id to cardinal to a fixed placeholder;
                        // previous-trip vehicles draw at half opacity.
                        marker.Title = vehicle.VehicleId ?? vehicle.Cardinal ?? "no-vehicle-title";
                        marker.Opacity = vehicle.Trip.IsPreviousTrip ? 0.5f : 1;
                        marker.Icon = UIImage.FromBundle("bus_" + suffix + ".png");
                    }
                }

                // ToList copies the stale keys first, so removing entries from _busMarkers does
                // not disturb the enumeration.
                foreach (var tripId in _busMarkers.Where(bm => !existingTrips.Contains(bm.Key)).Select(bm => bm.Key).ToList())
                {
                    if (_busMarkers.Remove(tripId, out Marker busMarker))
                    {
                        busMarker.Map = null;
                    }
                }

                // New markers are attached only after every marker's icon, title and opacity are
                // set.
                foreach (var marker in newBusMarkers)
                {
                    marker.Map = _map;
                }
            });
        }

        /// <summary>
        /// Replaces the drawn itinerary: old leg lines are always cleared, and a null journey
        /// leaves the map without any. Each leg becomes its own geodesic polyline coloured by its
        /// transport type, and VoiceOver focus moves to the trip details.
        /// </summary>
        private void OnDisplayItineraryMessage(DisplayItineraryMessage obj)
        {
            ClearJourneyPolylines();

            if (obj.Journey != null)
            {
                SetItineraryAccessibilityFocus();
                foreach (var leg in obj.Journey.Legs)
                {
                    var geoPath = new MutablePath();
                    var color = TransportTypeToColorConverter.GetLegColor(leg);

                    foreach (var p in leg.Shape)
                    {
                        geoPath.AddLatLon(p.Latitude, p.Longitude);
                    }

                    var polyline = Polyline.FromPath(geoPath);
                    polyline.StrokeColor = color;
                    polyline.StrokeWidth = 5;
                    polyline.Tappable = false;
                    polyline.Geodesic = true;
                    polyline.Map = _map;

                    _journeyPolylines.Add(polyline);
                }
            }
        }

        private void SetItineraryAccessibilityFocus()
        {
            UIAccessibility.PostNotification(UIAccessibilityPostNotification.ScreenChanged, TripDetailsTableView);
        }

        /// <summary>
        /// Removes the pin of one endpoint type from the map and forgets it; a type with no pin is
        /// a no-op.
        /// </summary>
        private void ClearMarker(MarkerType markerType)
        {
            switch (markerType)
            {
                case MarkerType.From:
                    if (_tripFromMarker != null)
                    {
                        _tripFromMarker.Map = null;
                        _tripFromMarker = null;
                    }

                    break;

                case MarkerType.To:
                    if (_tripToMarker != null)
                    {
                        _tripToMarker.Map = null;
                        _tripToMarker = null;
                    }

                    break;
                case MarkerType.Yellow:
                    if (_tripMarker != null)
                    {
                        _tripMarker.Map = null;
                        _tripMarker = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Null coordinates just clear the pin of that type; otherwise the old pin is replaced,
        /// keeping at most one per type: red for From, the theme blue for To, orange for Yellow.
        /// </summary>
        private void OnShowMarkerOnMapMessage(ShowMarkerOnMapMessage obj)
        {
            if (obj.Coordinates == null)
            {
                ClearMarker(obj.MarkerType);
                return;
            }

            ClearMarker(obj.MarkerType);

            switch (obj.MarkerType)
            {
                case MarkerType.From:
                    _tripFromMarker = Marker.FromPosition(obj.Coordinates.ToCLLocationCoordinate2D());
                    _tripFromMarker.Icon = Marker.MarkerImage(UIColor.Red);
                    _tripFromMarker.Map = _map;
                    break;

                case MarkerType.To:
                    _tripToMarker = Marker.FromPosition(obj.Coordinates.ToCLLocationCoordinate2D());
                    _tripToMarker.Icon = Marker.MarkerImage(Theme.BlueMarkerColor);
                    _tripToMarker.Map = _map;
                    break;
                case MarkerType.Yellow:
                    _tripMarker = Marker.FromPosition(obj.Coordinates.ToCLLocationCoordinate2D());
                    _tripMarker.Icon = Marker.MarkerImage(UIColor.Orange);
                    _tripMarker.Map = _map;
                    break;
            }
        }

        /// <summary>
        /// Detaches every journey leg line and empties the list; used before a new itinerary is
        /// drawn and when the closed panel allows the route info to hide.
        /// </summary>
        private void ClearJourneyPolylines()
        {
            foreach (var journeyPolyline in _journeyPolylines)
            {
                journeyPolyline.Map = null;
            }
            _journeyPolylines.Clear();
        }

        /// <summary>
        /// Sets the programmatic-move flag only when the map exists. With animate true the camera
        /// position is assigned directly; otherwise a CameraUpdate is applied, and any exception is
        /// logged rather than thrown.
        /// </summary>
        private void MoveCamera(double latitude, double longitude, bool animate = true, double zoom = Constants.DefaultMapZoom)
        {
            if (_map != null)
            {
                _cameraMovedProgrammatically = true;
                if (animate)
                {
                    _map.Camera = CameraPosition.FromCamera(new CLLocationCoordinate2D(latitude, longitude), (float)zoom);
                }
                else
                {
                    try
                    {
                        var update = CameraUpdate.SetTarget(new CLLocationCoordinate2D(latitude, longitude), (float)zoom);
                        _map.MoveCamera(update);
                    }
                    catch (Exception e)
                    {
                        Logger.LogError(e, "MoveCamera error");
                    }
                }
            }
        }

        /// <summary>
        /// Plain auto-properties bound two-way; the matching Changed events below are raised by
        /// UpdateCurrentPositionAndZoom so MvvmCross copies the values back to the view model.
        /// </summary>
        public Coordinates CurrentPosition { get; set; }
        public event EventHandler CurrentPositionChanged;

        public double CurrentZoom { get; set; }
        public event EventHandler CurrentZoomChanged;

        private void UpdateCurrentPositionAndZoom(Coordinates coordinates, float zoom)
        {
            // One chained assignment gives the proxy location service and CurrentPosition the same
            // coordinates.
            CurrentPosition = _proxyLocationService.CurrentLocation = coordinates;
            CurrentZoom = zoom;
            CurrentPositionChanged?.Invoke(this, System.EventArgs.Empty);
            CurrentZoomChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Shows the direction list when the view model asks for it. A cancel result of -1 only
        /// lowers the flag; any other result is an index into tempDirections, whose order the label
        /// array shares, and that direction is shown if the command allows it.
        /// </summary>
        private async Task ShowHideDirectionsDialog()
        {
            if (TypedViewModel.ShowSelectDirectionsDialog)
            {
                var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
                var tempDirections = TypedViewModel.TemporarySelectedRoute.Directions.ToArray();
                var directions = tempDirections.Select(d => $"{d.RouteReference.Name} {d.Title}").ToArray();
                var result = await dialogService.Select("Please choose direction", "Cancel", null, null, directions);
                if (result == -1)
                {
                    TypedViewModel.ShowSelectDirectionsDialog = false;
                }
                else
                {
                    TypedViewModel.ShowSelectDirectionsDialog = false;
                    // The flag is lowered before the direction command runs.
                    var selectedDirection = tempDirections[result];
                    if (TypedViewModel.ShowDirectionCommand.CanExecute(selectedDirection))
                        TypedViewModel.ShowDirectionCommand.Execute(selectedDirection);
                }
            }
        }

        /// <summary>
        /// Detaches every fare-card marker from the map and empties the list.
        /// </summary>
        private void ClearFareCards()
        {
            foreach (var marker in _fareCardMarkers)
            {
                marker.Map = null;
            }
            _fareCardMarkers.Clear();
        }

        /// <summary>
        /// Runs synchronously on the main thread and always clears old fare cards first. Nothing
        /// new is drawn for a null or empty list or while directions mode is on; null entries are
        /// skipped.
        /// </summary>
        private void OnDisplayFareCardsMessage(DisplayFareCardsMessage message)
        {
            InvokeOnMainThread(() =>
            {
                ClearFareCards();
                if (message?.FareCards == null || message.FareCards.Count == 0 || TypedViewModel.IsDirectionsModeOn)
                    return;

                var image = UIImage.FromBundle("one-marker");
                var markers = message.FareCards
                    .Where(i => i != null)
                    .ToList()
                    .Select(fareCard =>
                    {
                        var result = Marker.FromPosition(new CLLocationCoordinate2D(fareCard.Lat, fareCard.Lon));
                        result.Icon = image;
                        result.ZIndex = 10;
                        // Each marker keeps the fare card's name and snippet, which the custom
                        // info window and OnMapInfoTapped read back.
                        result.InfoWindowAnchor = _defaultInfoGroundAnchor;
                        result.Title = fareCard.Name;
                        result.Snippet = fareCard.Snippet;
                        return result;
                    })
                    .ToList();

                markers.ForEach(m => { m.Map = _map; });
                _fareCardMarkers.AddRange(markers);
            });
        }

        /// <summary>
        /// Closes the info window, then passes the tapped marker's position and snippet to the view
        /// model for fare-card store navigation.
        /// </summary>
        private void OnMapInfoTapped(object sender, GMSMarkerEventEventArgs e)
        {
            _map.SelectedMarker = null;
            _map.MarkerInfoWindow = null;
            TypedViewModel.NavigateToFareCardStore(e.Marker.Position.Latitude, e.Marker.Position.Longitude, e.Marker.Snippet);
        }

        /// <summary>
        /// The Outlet properties below are connected from the storyboard when the view loads and
        /// are read throughout this class.
        /// </summary>
        [Outlet]
        private UIButton AlertsButton { get; set; }

        [Outlet]
        private UIImageView ArrowsImage { get; set; }

        [Outlet]
        private UIView BottomPanelDragHandle { get; set; }

        [Outlet]
        private NSLayoutConstraint BottomPanelHeightConstraint { get; set; }

        [Outlet]
        private UIView BottomPanelView { get; set; }

        [Outlet]
        private UIButton BuildATripButton { get; set; }

        [Outlet]
        private UIButton BusOnOffButton { get; set; }

        [Outlet]
        private UIView ButtonsPanel { get; set; }

        [Outlet]
        private UIButton CloseButton { get; set; }

        [Outlet]
        private UIButton DirectionsButton { get; set; }

        [Outlet]
        private UILabel DirectionsDialogTitleLabel { get; set; }

        [Outlet]
        private UIView DirectionsDialogView { get; set; }

        [Outlet]
        private UIImageView DownArrowImage { get; set; }

        [Outlet]
        private UIView DragHandler { get; set; }

        [Outlet]
        private UILabel FromAddressLabel { get; set; }

        [Outlet]
        private UIButton FromAddressPickButton { get; set; }

        [Outlet]
        private UIView FromToAddressBar { get; set; }

        [Outlet]
        private UIButton GetTicketsButton { get; set; }

        [Outlet]
        private UIButton HideBottomPanelButton { get; set; }

        [Outlet]
        private UITableView ItinerariesTableView { get; set; }

        [Outlet]
        private UIButton LocateMeButton { get; set; }

        [Outlet]
        private UIButton MetroOnOffButton { get; set; }

        [Outlet]
        private UIView NearbyRoutesPanel { get; set; }

        [Outlet]
        private UILabel RouteInfoLabel { get; set; }

        [Outlet]
        private UIView RouteInfoPanel { get; set; }

        [Outlet]
        private UILabel RouteNameLabel { get; set; }

        [Outlet]
        private UIButton ScheduleButton { get; set; }

        [Outlet]
        private UIActivityIndicatorView StopLoadingIndicator { get; set; }

        [Outlet]
        private UILabel StopNameLabel { get; set; }

        [Outlet]
        private UIButton SwitchAddressButton { get; set; }

        [Outlet]
        private UITabBar TabBar { get; set; }

        [Outlet]
        private UIButton TimePickerButton { get; set; }

        [Outlet]
        private UILabel ToAddressLabel { get; set; }

        [Outlet]
        private UIButton ToAddressPickButton { get; set; }

        [Outlet]
        private UIButton TrackBusStopButton { get; set; }

        [Outlet]
        private UIButton TrackItineraryButton { get; set; }

        [Outlet]
        private UIButton TrackItineraryInfoButton { get; set; }

        [Outlet]
        private UIView TrackItineraryView { get; set; }

        [Outlet]
        private UIButton TrackStopInfoButton { get; set; }

        [Outlet]
        private UIView TripDetailsPanel { get; set; }

        [Outlet]
        private UITableView TripDetailsTableView { get; set; }

        [Outlet]
        private UIView TripPlannerPanel { get; set; }

        [Outlet]
        private UIActivityIndicatorView TripPlannerProgressIndicator { get; set; }

        [Outlet]
        private UIView TripPlannerRootPanel { get; set; }

        [Outlet]
        private UIView TripRelatedViews { get; set; }

        [Outlet]
        private UICollectionView UpcomingArrivalsCollectionView { get; set; }

        /// <summary>
        /// Disposes each storyboard outlet and sets it to null; the null checks make a second call
        /// harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AlertsButton != null)
            {
                AlertsButton.Dispose();
                AlertsButton = null;
            }

            if (ArrowsImage != null)
            {
                ArrowsImage.Dispose();
                ArrowsImage = null;
            }

            if (BottomPanelDragHandle != null)
            {
                BottomPanelDragHandle.Dispose();
                BottomPanelDragHandle = null;
            }

            if (BottomPanelHeightConstraint != null)
            {
                BottomPanelHeightConstraint.Dispose();
                BottomPanelHeightConstraint = null;
            }

            if (BottomPanelView != null)
            {
                BottomPanelView.Dispose();
                BottomPanelView = null;
            }

            if (BuildATripButton != null)
            {
                BuildATripButton.Dispose();
                BuildATripButton = null;
            }

            if (BusOnOffButton != null)
            {
                BusOnOffButton.Dispose();
                BusOnOffButton = null;
            }

            if (ButtonsPanel != null)
            {
                ButtonsPanel.Dispose();
                ButtonsPanel = null;
            }

            if (CloseButton != null)
            {
                CloseButton.Dispose();
                CloseButton = null;
            }

            if (DirectionsButton != null)
            {
                DirectionsButton.Dispose();
                DirectionsButton = null;
            }

            if (DirectionsDialogTitleLabel != null)
            {
                DirectionsDialogTitleLabel.Dispose();
                DirectionsDialogTitleLabel = null;
            }

            if (DirectionsDialogView != null)
            {
                DirectionsDialogView.Dispose();
                DirectionsDialogView = null;
            }

            if (DownArrowImage != null)
            {
                DownArrowImage.Dispose();
                DownArrowImage = null;
            }

            if (DragHandler != null)
            {
                DragHandler.Dispose();
                DragHandler = null;
            }

            if (FromAddressLabel != null)
            {
                FromAddressLabel.Dispose();
                FromAddressLabel = null;
            }

            if (FromAddressPickButton != null)
            {
                FromAddressPickButton.Dispose();
                FromAddressPickButton = null;
            }

            if (FromToAddressBar != null)
            {
                FromToAddressBar.Dispose();
                FromToAddressBar = null;
            }

            if (GetTicketsButton != null)
            {
                GetTicketsButton.Dispose();
                GetTicketsButton = null;
            }

            if (HideBottomPanelButton != null)
            {
                HideBottomPanelButton.Dispose();
                HideBottomPanelButton = null;
            }

            if (ItinerariesTableView != null)
            {
                ItinerariesTableView.Dispose();
                ItinerariesTableView = null;
            }

            if (LocateMeButton != null)
            {
                LocateMeButton.Dispose();
                LocateMeButton = null;
            }

            if (MetroOnOffButton != null)
            {
                MetroOnOffButton.Dispose();
                MetroOnOffButton = null;
            }

            if (NearbyRoutesPanel != null)
            {
                NearbyRoutesPanel.Dispose();
                NearbyRoutesPanel = null;
            }

            if (RouteInfoLabel != null)
            {
                RouteInfoLabel.Dispose();
                RouteInfoLabel = null;
            }

            if (RouteInfoPanel != null)
            {
                RouteInfoPanel.Dispose();
                RouteInfoPanel = null;
            }

            if (RouteNameLabel != null)
            {
                RouteNameLabel.Dispose();
                RouteNameLabel = null;
            }

            if (ScheduleButton != null)
            {
                ScheduleButton.Dispose();
                ScheduleButton = null;
            }

            if (StopLoadingIndicator != null)
            {
                StopLoadingIndicator.Dispose();
                StopLoadingIndicator = null;
            }

            if (StopNameLabel != null)
            {
                StopNameLabel.Dispose();
                StopNameLabel = null;
            }

            if (SwitchAddressButton != null)
            {
                SwitchAddressButton.Dispose();
                SwitchAddressButton = null;
            }

            if (TabBar != null)
            {
                TabBar.Dispose();
                TabBar = null;
            }

            if (TimePickerButton != null)
            {
                TimePickerButton.Dispose();
                TimePickerButton = null;
            }

            if (ToAddressLabel != null)
            {
                ToAddressLabel.Dispose();
                ToAddressLabel = null;
            }

            if (ToAddressPickButton != null)
            {
                ToAddressPickButton.Dispose();
                ToAddressPickButton = null;
            }

            if (TrackBusStopButton != null)
            {
                TrackBusStopButton.Dispose();
                TrackBusStopButton = null;
            }

            if (TrackItineraryButton != null)
            {
                TrackItineraryButton.Dispose();
                TrackItineraryButton = null;
            }

            if (TrackItineraryInfoButton != null)
            {
                TrackItineraryInfoButton.Dispose();
                TrackItineraryInfoButton = null;
            }

            if (TrackItineraryView != null)
            {
                TrackItineraryView.Dispose();
                TrackItineraryView = null;
            }

            if (TrackStopInfoButton != null)
            {
                TrackStopInfoButton.Dispose();
                TrackStopInfoButton = null;
            }

            if (TripDetailsPanel != null)
            {
                TripDetailsPanel.Dispose();
                TripDetailsPanel = null;
            }

            if (TripDetailsTableView != null)
            {
                TripDetailsTableView.Dispose();
                TripDetailsTableView = null;
            }

            if (TripPlannerPanel != null)
            {
                TripPlannerPanel.Dispose();
                TripPlannerPanel = null;
            }

            if (TripPlannerProgressIndicator != null)
            {
                TripPlannerProgressIndicator.Dispose();
                TripPlannerProgressIndicator = null;
            }

            if (TripPlannerRootPanel != null)
            {
                TripPlannerRootPanel.Dispose();
                TripPlannerRootPanel = null;
            }

            if (TripRelatedViews != null)
            {
                TripRelatedViews.Dispose();
                TripRelatedViews = null;
            }

            if (UpcomingArrivalsCollectionView != null)
            {
                UpcomingArrivalsCollectionView.Dispose();
                UpcomingArrivalsCollectionView = null;
            }
        }
    }
}
