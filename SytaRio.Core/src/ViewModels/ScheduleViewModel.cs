/*
 * Drives two schedule views. When the navigation parameter names a direction variant, a full
 * timetable grid for that variant is built at start-up from route info and one stop-schedule
 * request per stop. Alongside, agencies near the position are loaded and a property-changed
 * handler cascades choices. A new agency reloads its routes and picks the first, a new route fills
 * its direction variants and picks the first, and each change re-evaluates whether the chosen
 * variant can be drawn. Separate commands fetch single-stop arrival times into ScheduleTimes and
 * publish the chosen variant for drawing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using SytaRio.Core.Common;
using SytaRio.Core.Helpers;
using System.Collections.Generic;
using System.ComponentModel;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// Schedule
    /// </summary>
    public class ScheduleViewModel:BaseViewModel
    {
        /// <summary>
        /// The position and the route and direction to show; a route row of the route screen also
        /// names its variant, service and the sheet mode.
        /// </summary>
        public class Parameter : CallbackParameter
        {
            /// <summary>
            /// A latitude or longitude of exactly 0 makes Initialize fall back to a fixed position.
            /// </summary>
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public bool ShowAsSheet { get; set; }
            public string RouteId { get; set; }
            public string RouteName { get; set; }
            public string DirectionId { get; set; }
            public string DirectionVariantId { get; set; }
            public string DirectionName { get; set; }
            public string ServiceId { get; set; }
            public string ServiceDays { get; set; }
        }

        private readonly ISytaRioApiService _apiService;
        private MvxCommand<OnStop> _loadScheduleCommand;
        private MvxCommand _showRouteCommand;
        private ObservableRangeCollection<Agency> _agencies;
        private ObservableRangeCollection<Route> _routes;
        private ObservableRangeCollection<DirectionVariantSimple> _directions;
        private ObservableRangeCollection<DateTime> _scheduleTimes;
        private DateTime _serviceDate;
        private Agency _selectedAgency;
        private Route _selectedRoute;
        private DirectionVariantSimple _selectedDirection;
        private OnStop _selectedStop;
        private bool _isLoading;
        private Coordinates _currentPosition;
        private string _routeId;
        private string _directionId;
        private List<ScheduleItemViewModel> _schedule;

        public ScheduleViewModel(ISytaRioApiService apiService)
        {
            _apiService = apiService;

            _agencies = new ObservableRangeCollection<Agency>();
            _routes = new ObservableRangeCollection<Route>();
            _directions = new ObservableRangeCollection<DirectionVariantSimple>();
            _scheduleTimes = new ObservableRangeCollection<DateTime>();
            // Defaults to the local time at construction.
            _serviceDate = DateTime.Now;
            _loadScheduleCommand = new MvxCommand<OnStop>(OnLoadScheduleCommandExecute, LoadScheduleCommandCanExecute);
            _showRouteCommand = new MvxCommand(OnShowRouteCommandExecute, ShowRouteCommandCanExecute);
            // The command refuses a null item through its can-execute predicate.
            RowSelectedCommand = new MvxAsyncCommand<ScheduleItemViewModel>(OnRowSelected, item => item != null);
        }

        /// <summary>
        /// Raised once a new timetable is in Schedule, so the views measure it again.
        /// </summary>
        public event Action UpdateLayout;

        /// <summary>
        /// Read from the navigation parameter on every get; null when there is none.
        /// </summary>
        public string ServiceDays => GetParameter<Parameter>()?.ServiceDays;

        public string RouteDirectionName => GetParameter<Parameter>()?.DirectionName;

        /// <summary>
        /// The timetable of the direction variant the route screen picked: column 0 holds the stops,
        /// one row each, and every further column one trip.
        /// </summary>
        public List<ScheduleItemViewModel> Schedule
        {
            get { return _schedule; }
            set { SetProperty(ref _schedule, value); }
        }

        public MvxAsyncCommand<ScheduleItemViewModel> RowSelectedCommand { get; }

        /// <summary>
        /// загружает расписание для остановки
        /// </summary>
        public MvxCommand<OnStop> LoadScheduleCommand
        {
            get { return _loadScheduleCommand; }
        }

        /// <summary>
        /// Команда прорисовки выбранного направления маршрута
        /// </summary>
        public MvxCommand ShowRouteCommand
        {
            get { return _showRouteCommand; }
        }

        /// <summary>
        /// Операторы
        /// </summary>
        public ObservableRangeCollection<Agency> Agencies
        {
            get { return _agencies; }
        }

        /// <summary>
        /// маршруты
        /// </summary>
        public ObservableRangeCollection<Route> Routes
        {
            get { return _routes; }
        }


        public ObservableRangeCollection<DirectionVariantSimple> Directions
        {
            get { return _directions; }
        }

        /// <summary>
        /// время прибытия транспорта
        /// </summary>
        public ObservableRangeCollection<DateTime> ScheduleTimes
        {
            get { return _scheduleTimes; }
        }

        public DateTime ServiceDate
        {
            get { return _serviceDate; }
            set { SetProperty(ref _serviceDate, value); }
        }

        /// <summary>
        /// выбранный оператор
        /// </summary>
        public Agency SelectedAgency
        {
            get { return _selectedAgency; }
            set { SetProperty(ref _selectedAgency, value); }
        }

        /// <summary>
        /// выбранный маршрут
        /// </summary>
        public Route SelectedRoute
        {
            get { return _selectedRoute; }
            set { SetProperty(ref _selectedRoute, value); }
        }

        /// <summary>
        /// выбранное направление
        /// </summary>
        public DirectionVariantSimple SelectedDirection
        {
            get { return _selectedDirection; }
            set { SetProperty(ref _selectedDirection, value); }
        }

        /// <summary>
        /// ближайшая выбранная остановка
        /// </summary>
        public OnStop SelectedStop
        {
            get { return _selectedStop; }
            set { SetProperty(ref _selectedStop, value); }
        }


        public bool IsLoadAgency
        {
            // True while a TracedJobsScope with this name is open; the names must match those used
            // by the load methods below.
            get { return JobsScope.IsJobActive("ScheduleLoadAgency"); }
        }

        public bool IsLoadRoutes
        {
            get { return JobsScope.IsJobActive("ScheduleLoadRoutes"); }
        }

        public bool IsLoadSchedule
        {
            get { return JobsScope.IsJobActive("ScheduleLoad"); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }


        public void Init(double latitude, double longitude, string routeId, string directionId)
        {
            // If either coordinate is exactly 0, both are replaced with a fixed fallback position;
            // for example, latitude 0 and longitude 10 give the fallback, not (0, 10).
            _currentPosition = latitude != 0 && longitude != 0
                ? new Coordinates
                {
                    Latitude = latitude,
                    Longitude = longitude
                }
                : new Coordinates
                {
                    Latitude = 38.905843,
                    Longitude = -77.061005,
                };

            _routeId = routeId;
            _directionId = directionId;
        }

        /// <summary>
        /// The order matters: agencies are loaded first, then the handler is attached, then
        /// SelectedAgency is set. That assignment must happen after the subscription so it triggers
        /// the route reload. Runs after Prepare has given the parameter.
        /// </summary>
        public override async Task Initialize()
        {
            var parameter = GetParameter<Parameter>();
            // A missing parameter passes zeros, which selects the fallback position in Init.
            Init(parameter?.Latitude ?? 0, parameter?.Longitude ?? 0, parameter?.RouteId, parameter?.DirectionId);
            await base.Initialize();
            // The timetable grid is built only for a route-screen row, which supplies a direction
            // variant id, and it is awaited before agencies load.
            if (parameter?.DirectionVariantId != null)
                await LoadSchedule(parameter);
            _agencies.Clear();
            // Agencies are fetched outside any jobs scope, so IsLoadAgency stays false during this
            // first load.
            var agencies = await _apiService.GetAgencies(_currentPosition.Latitude, _currentPosition.Longitude);
            _agencies.AddRange(agencies);

            // Property changes raised by LoadSchedule above happen before this point and are not
            // seen by the handler.
            PropertyChanged += OnPropertyChanged;

            if (SelectedAgency == null)
            {
                var agency = AppStateService.AppState.Agency;
                // Prefers the agency stored in the shared app state, matched by OrgId, else the
                // first one. When no agency matches, the value stays null, SetProperty sees no
                // change and no routes load.
                SelectedAgency = agency != null
                    ? _agencies.FirstOrDefault(a => a.OrgId == agency.OrgId)
                    : _agencies.FirstOrDefault();
            }
        }

        /// <summary>
        /// The variant's stops come from the full route info and the times of each from its stop
        /// schedule for the whole of the next date from today on the picked service's days; a trip
        /// that does not reach a stop shows "-" there.
        /// </summary>
        private async Task LoadSchedule(Parameter parameter)
        {
            IsLoading = true;
            var info = await ApiHelpers.ProcessApiRequest(() => _apiService.FullRouteInfo(parameter.RouteId));
            // Takes the stops of the first variant with the requested id among the directions with
            // the requested direction id. An unmatched route, direction or variant, or a null
            // result, gives an empty list and so an empty grid.
            var stops = info?.Directions.Where(d => d.DirectionId == parameter.DirectionId)
                .SelectMany(d => d.DirectionVariants)
                .FirstOrDefault(v => v.DirectionVariantId == parameter.DirectionVariantId)?.Stops
                .Select(s => s.Stop).ToList() ?? new List<Stop>();
            // Calendar of the first service whose id matches, searched across every direction and
            // variant of the route's schedule; it is null when none matches or the result is null.
            var calendar = (await ApiHelpers.ProcessApiRequest(() => _apiService.GetScheduleRouteInfo(parameter.RouteId)))?.Directions
                .SelectMany(d => d.DirectionVariants).SelectMany(v => v.Services).FirstOrDefault(s => s.ServiceId == parameter.ServiceId)?.Calendar;
            // A date with no zone and no time of day: the server reads it as that whole service date.
            var serviceDate = Enumerable.Range(0, 7).Select(n => DateOnly.FromDateTime(DateTime.Today).AddDays(n).ToDateTime(TimeOnly.MinValue))
                .First(d => calendar == null || (bool)typeof(Calendar).GetProperty(d.DayOfWeek.ToString()).GetValue(calendar));

            var arrivals = new List<Arrival>();
            foreach (var stop in stops)
            {
                // One request per stop, awaited in turn, so the load time grows with the stop
                // count; only arrivals of the requested variant are kept.
                var stopArrivals = await ApiHelpers.ProcessApiRequest(() => _apiService.GetStopSchedule(stop.StopId, parameter.RouteId, parameter.DirectionName, serviceDate));
                arrivals.AddRange(stopArrivals?.Where(a => a.DirectionVariantId == parameter.DirectionVariantId) ?? Enumerable.Empty<Arrival>());
            }

            // Each trip id becomes one column, and columns are ordered by the trip's earliest
            // scheduled time so the earliest trip comes first.
            var trips = arrivals.GroupBy(a => a.TripId).OrderBy(t => t.Min(a => a.OnStop.ScheduledTimeUtc)).ToList();
            var schedule = new List<ScheduleItemViewModel>();
            // Cells go in row order, the stop cell first and then one per trip; 3 stops and 2
            // trips give 3 × (1 + 2) = 9 cells.
            for (var row = 0; row < stops.Count; row++)
            {
                schedule.Add(new ScheduleItemViewModel(0, row, stops.Count, stops[row]));
                for (var column = 0; column < trips.Count; column++)
                {
                    // A trip's cell for a stop is found through the arrival's NextStop id; with no
                    // match, the time passed is null.
                    var arrival = trips[column].FirstOrDefault(a => a.NextStop?.StopId == stops[row].StopId);
                    schedule.Add(new ScheduleItemViewModel(column + 1, row, stops.Count, arrival?.OnStop.LocalScheduledTime, true));
                }
            }

            Schedule = schedule;
            IsLoading = false;
            // Marshalled to the main thread after Schedule and IsLoading are updated.
            InvokeOnMainThread(() => UpdateLayout?.Invoke());
        }

        /// <summary>
        /// Marks every cell of the tapped row as selected and clears the others.
        /// </summary>
        private Task OnRowSelected(ScheduleItemViewModel item)
        {
            foreach (var cell in Schedule)
            {
                cell.IsSelected = cell.Row == item.Row;
            }

            return Task.CompletedTask;
        }

        private void OnShowRouteCommandExecute()
        {
            ActionHelper.SafeExecute(async () =>
            {
                using (var scope = new TracedJobsScope("ScheduleRouteLoad"))
                {
                    // The can-execute check requires SelectedRoute and SelectedDirection to be set
                    // before this runs.
                    var info = await _apiService.FullRouteInfo(SelectedRoute.RouteId);
                    // The selected variant is drawn with its shape and stops, in the route's type and colour.
                    var variants = info.Directions.Where(x => x.DirectionId == SelectedDirection.DirectionId)
                        .SelectMany(x => x.DirectionVariants).Where(v => v.DirectionVariantId == SelectedDirection.DirectionVariantId).ToList();
                    MessengerService.Publish(new DisplayRouteMessage(this) { RouteType = info.Type, RouteColor = info.RouteColor, DirectionVariants = variants });
                }
            }, null, "OnShowRouteCommandExecute");
        }

        private bool ShowRouteCommandCanExecute()
        {
            // Blocks a second draw while one is loading and needs agency, route and direction
            // chosen. The views only see a change once RaiseCanExecuteChanged is called in the
            // selection handler.
            return !JobsScope.IsJobActive("ScheduleRouteLoad") && SelectedAgency != null && SelectedRoute != null && SelectedDirection != null;
        }

        private void OnLoadScheduleCommandExecute(OnStop obj)
        {
            ActionHelper.SafeExecute(async () =>
            {
                using (var jobsScope = new TracedJobsScope("ScheduleLoad"))
                {
                    var stop = obj.Stop;
                    string stopId = stop.StopId;
                    string routeId = SelectedRoute.RouteId;
                    string cardinalDirection = SelectedDirection.CardinalDirection;
                    // Asks for the schedule from the current UTC time, keyed by the selected
                    // direction's cardinal direction rather than its id.
                    var list = await _apiService.GetStopSchedule(stopId, routeId, cardinalDirection, DateTime.UtcNow, false);

                    // Times come back in UTC and are converted to the device's local zone before
                    // replacing ScheduleTimes.
                    var schedule = list.Select(a => a.OnStop.ScheduledTimeUtc.ToLocalTime());
                    ScheduleTimes.Clear();
                    ScheduleTimes.AddRange(schedule);
                }
            }, null, "OnLoadScheduleCommandExecute");
        }

        private bool LoadScheduleCommandCanExecute(OnStop arg)
        {
            // Disabled while a schedule load job is open and for a null stop.
            return !IsLoadSchedule && arg != null;
        }

        /// <summary>
        /// Handlers run synchronously inside the setters, so assignments here re-enter this method.
        /// Clearing SelectedRoute on an agency change runs the route case with a null route, and
        /// picking the first route then runs it again to fill directions and pick the first
        /// direction.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionHelper.SafeExecute(async () =>
            {
                switch (e.PropertyName)
                {
                    case "SelectedAgency":
                        {
                            MessengerService.Publish(new DisplayRouteMessage(this));
                            _routes.Clear();
                            _directions.Clear();
                            SelectedRoute = null;
                            SelectedDirection = null;
                            await ReloadAllRoutes();
                            // With no active routes this stays null, so no change is raised and
                            // the route case does not run again.
                            SelectedRoute = _routes.FirstOrDefault();
                            ShowRouteCommand.RaiseCanExecuteChanged();
                            break;
                        }
                    case "SelectedRoute":
                        {
                            await ReloadDirections();
                            SelectedDirection = _directions.FirstOrDefault();
                            ShowRouteCommand.RaiseCanExecuteChanged();
                            SelectedDirection = _directions.FirstOrDefault();
                            break;
                        }
                    case "SelectedDirection":
                        {
                            ShowRouteCommand.RaiseCanExecuteChanged();
                            break;
                        }
                }
            }, null, "OnPropertyChanged");
        }

        private async Task ReloadAgencies()
        {
            using (var scope = new TracedJobsScope("ScheduleLoadAgency"))
            {
                var agencies = await _apiService.GetAgencies(_currentPosition.Latitude, _currentPosition.Longitude);
                _agencies.Clear();
                _agencies.AddRange(agencies);
            }
        }

        private async Task ReloadAllRoutes()
        {
            using (var jobsScope = new TracedJobsScope("ScheduleLoadRoutes"))
            {
                // Active routes of the selected agency are fetched under the ScheduleLoadRoutes
                // job, so IsLoadRoutes is true meanwhile.
                var routes = await _apiService.GetActiveRoutes(SelectedAgency.OrgId);
                _routes.Clear();
                _routes.AddRange(routes);
            }
        }

        /// <summary>
        /// Fills directions from the variants already on the selected route without a request,
        /// after publishing an empty DisplayRouteMessage; with no route, the list is left empty.
        /// </summary>
        private async Task ReloadDirections()
        {
            _directions.Clear();
            MessengerService.Publish(new DisplayRouteMessage(this));
            if (SelectedRoute != null)
            {
                var dirs = SelectedRoute.DirectionVariants;
                _directions.AddRange(dirs);
            }
        }
    }
}
