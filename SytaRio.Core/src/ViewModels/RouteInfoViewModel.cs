/*
 * Shows one route's details and builds a flat list of schedule rows for it. Initialize reads the
 * navigation parameter, fills the header properties and records the route among recent schedules.
 * Then, only when a route was passed, it loads the route info through the inherited LoadData
 * guard. The loaded directions are flattened into a service header row followed by the direction
 * variants that run on that service. Choosing a row opens the schedule view with that row's
 * identifiers and the stored callback, which is passed on unchanged.
 */
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Common;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels
{
    public class RouteInfoViewModel : ScheduleBaseViewModel
    {
        /// <summary>
        /// Navigation argument for this view model; ShowAsSheet is kept and forwarded to the
        /// schedule view opened from here.
        /// </summary>
        public class Parameter : CallbackParameter
        {
            public bool ShowAsSheet { get; set; }
            public Route Route { get; set; }
        }

        #region Observable Properties

        #region Public

        public bool ShowAsSheet { get; private set; }
        public string Title => AppStrings.RouteInfoViewTitle;

        public string PdfSchedule => AppStrings.RouteInfoViewPdfSchedule;

        public MvxAsyncCommand OpenPdfScheduleCommand { get; }

        public MvxAsyncCommand<RouteInfoItem> ShowScheduleCommand { get; }
        #endregion

        #region Private Fields

        private bool _canOpenPdfSchedule;

        #endregion
        public bool CanOpenPdfSchedule
        {
            get => _canOpenPdfSchedule;
            set => SetProperty(ref _canOpenPdfSchedule, value);
        }

        public string RouteNumber
        {
            get => _routeNumber;
            set => SetProperty(ref _routeNumber , value);
        }

        public string RouteName
        {
            get => _routeName;
            set => SetProperty(ref _routeName , value);
        }

        public string RouteColor
        {
            get => _routeColor;
            set => SetProperty(ref _routeColor , value);
        }

        public List<RouteInfoItem> RouteItems
        {
            get => _routeItems;
            set => SetProperty(ref _routeItems , value);
        }

        #endregion

        #region Private

        private string _routeNumber;
        private string _routeName;
        private string _routeColor;
        private Route _route;
        private ScheduleRouteInfo? _scheduleRouteInfo;

        private List<RouteInfoItem> _routeItems;

        private readonly IWebNavigatorService _webNavigatorService = Mvx.IoCProvider.Resolve<IWebNavigatorService>();
        private Func<MvxViewModel, object, Task>? _onCallback;

        #endregion


        public RouteInfoViewModel() : base()
        {
            // The open-PDF command can run only while CanOpenPdfSchedule is true, which depends on
            // the route having a non-empty PDF URL.
            OpenPdfScheduleCommand = new MvxAsyncCommand(OnOpenPdfSchedule, () => CanOpenPdfSchedule);
            ShowScheduleCommand = new MvxAsyncCommand<RouteInfoItem>(OnShowSchedule);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The parameter must be read first, because the load below is skipped when it carried
            // no route.
            InitializeFromParameter();

            if (_route is not null)
                await LoadData(LoadFullRouteInfo);
        }

        private void InitializeFromParameter()
        {
            // Assumes a parameter; when it carries no route, the route's fields below are not
            // read.
            var parameter = GetParameter<Parameter>();
            ShowAsSheet = parameter.ShowAsSheet;
            _route = parameter.Route;

            _onCallback = parameter.OnCallback;

            if (_route is null)
                return;

            // A null or empty PdfScheduleUrl leaves the PDF command disabled.
            CanOpenPdfSchedule = !string.IsNullOrEmpty(_route.PdfScheduleUrl);
            RouteNumber = _route.RouteNumber;
            RouteName = _route.LongName;
            RouteColor = _route.RouteColor;

            // Runs only after the null check, since the recent list stores and compares this
            // route.
            AddToRecentSchedules();
        }

        private async Task LoadFullRouteInfo()
        {
            // When the request yields null, RouteItems keeps its previous value.
            _scheduleRouteInfo = await ApiHelpers.ProcessApiRequest(() => _apiService.GetScheduleRouteInfo(_route.RouteId));
            if (_scheduleRouteInfo != null)
            {
                // Collects every variant of every direction, and every service of those variants,
                // before duplicates are removed.
                var allVariants = new List<ScheduleDirectionVariant>();
                var allServices = new List<Service>();
                foreach (var direction in _scheduleRouteInfo.Directions)
                {
                    allVariants.AddRange(direction.DirectionVariants);
                    foreach (var variant in direction.DirectionVariants)
                    {
                        allServices.AddRange(variant.Services);
                    }
                }

                // Deduplicate variants and services by ID
                allVariants = allVariants
                    .GroupBy(i => i.DirectionVariantId)
                    .Select(i => i.First())
                    .ToList();

                // Keeps the first service per ServiceId, then orders them by calendar so header
                // rows follow that order.
                allServices = allServices
                    .GroupBy(i => i.ServiceId)
                    .Select(i => i.First())
                    .OrderBy(i => i.Calendar, new CalendarComparer())
                    .ToList();

                // Layout: for services A and B, with variant V1 running A and V2 running A and B,
                // the rows are A, V1, V2, B, V2.
                var routeItems = new List<RouteInfoItem>();

                foreach (var service in allServices)
                {
                    var serviceDays = service.Calendar.ToString();
                    routeItems.Add(new RouteInfoItem(serviceDays));

                    foreach (var directionVariant in allVariants)
                    {
                        // The direction ID comes from whichever direction lists this variant; a
                        // variant with no such direction or an empty ID gets no row.
                        var directionId = _scheduleRouteInfo.Directions
                            .FirstOrDefault(d => d.DirectionVariants.Any(dv => dv.DirectionVariantId == directionVariant.DirectionVariantId))?.DirectionId;

                        if (string.IsNullOrEmpty(directionId)) continue;

                        // A variant gets a row under a service only if its own service list
                        // contains that ServiceId.
                        if (directionVariant.Services.Any(i => i.ServiceId == service.ServiceId))
                        {
                            var cardinalDirection = $"{directionVariant.CardinalDirection} ({directionVariant.FromStopName} - {directionVariant.ToStopName})";
                            routeItems.Add(new RouteInfoItem(cardinalDirection, directionId, directionVariant.DirectionVariantId, directionVariant.CardinalDirection, service.ServiceId, serviceDays));
                        }
                    }
                }

                RouteItems = routeItems;
            }
        }


        private void AddToRecentSchedules()
        {
            // Drops this route from the list, keeps at most four others and puts it first, giving
            // up to five entries, newest first; for example [R2, R1, R3, R4, R5] becomes [R1, R2,
            // R3, R4, R5] when R1 is opened.
            var recentSchedules = SettingsService.Settings.RecentSchedules ?? new List<Route>();

            recentSchedules = recentSchedules
                .Where(i => i.RouteId != _route.RouteId)
                .Take(4)
                .ToList();

            recentSchedules.Insert(0, _route);

            SettingsService.Settings.RecentSchedules = recentSchedules;
            SettingsService.Save();
        }


        private async Task OnOpenPdfSchedule()
        {
            await _webNavigatorService.Navigate(_route.PdfScheduleUrl);
        }

        private async Task OnShowSchedule(RouteInfoItem routeItem)
        {
            // The route name shown is the route number and long name joined by a space.
            await ShowViewModel<ScheduleViewModel>(new ScheduleViewModel.Parameter
            {
                ShowAsSheet = ShowAsSheet,
                RouteId = _route.RouteId,
                RouteName = RouteNumber + " " + RouteName,
                DirectionId = routeItem.DirectionId,
                DirectionVariantId = routeItem.DirectionVariantId,
                DirectionName = routeItem.CardinalDirection,
                ServiceId = routeItem.ServiceId,
                ServiceDays = routeItem.ServiceDays,
                OnCallback = _onCallback
            });
        }
    }
}
