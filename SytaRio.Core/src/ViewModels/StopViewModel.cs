/*
 * Drives the screen for one stop on one route direction. Prepare copies the route, direction, stop
 * and callbacks from the navigation parameter into display properties. LoadStopSchedule fetches
 * that stop's arrivals, refreshes the direction's upcoming list and regroups the arrivals into
 * hourly rows. After a completed load a timer repeats the load, and the semaphore stops timer
 * ticks, the command and Reset from running loads at the same time. ViewDestroy stops the timer
 * and fires the caller's callback unless the view was closed through NavigateBack, which clears
 * the callback first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using ALVETRA.Xamarin.Core.Services;
using MvvmCross.Commands;
using SytaRio.Core.Common;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels.Items;
using Microsoft.Maui.Devices;

namespace SytaRio.Core.ViewModels;

public class StopViewModel : BaseViewModel
{
    private RouteInfoItemViewModel? _route;
    private DirectionInfoItemViewModel? _direction;
    private Stop? _stop;
    private List<Arrival>? _upcomingArrivals;
    private List<ScheduleRow>? _stopSchedule;

    /// <summary>
    /// Caller-supplied handlers copied from the Parameter; each may be null, and the matching
    /// command then does nothing.
    /// </summary>
    private Func<StopViewModel, Task>? _onTrackBusStop;
    private Func<StopViewModel, Task>? _onChangeDirection;
    private Func<MvvmCross.ViewModels.MvxViewModel, object, Task>? _onCallback;
    /// <summary>
    /// These display values are set only in Prepare; they have private setters that raise no change
    /// notice, which is why Reset raises all properties afterwards.
    /// </summary>
    public string? RouteName { get; private set; }
    public string? RouteNumber { get; private set; }
    public string? RouteNameLong { get; private set; }
    public string? RouteColor { get; private set; }
    public string? RouteType { get; private set; }
    public string? DirectionName { get; private set; }
    public string? StopName { get; private set; }

    /// <summary>
    /// string.Format puts an empty string in place of a null name, so with no route this still
    /// returns the format text, just without the name.
    /// </summary>
    public string? RouteAccessibility => 
        string.Format(AppStrings.StopViewRouteAccessibilityFormat, RouteName);

    public string? DirectionAccessibility => 
        string.Format(AppStrings.StopViewDirectionAccessibilityFormat, DirectionName);

    public string? StopAccessibility =>
        string.Format(AppStrings.StopViewStopAccessibilityFormat, StopName);

    public MvxAsyncCommand LoadStopScheduleCommand { get; }
    public MvxAsyncCommand ShowScheduleCommand { get; }
    public MvxAsyncCommand TrackBusStopCommand { get; }
    public MvxAsyncCommand ChangeDirectionCommand { get; }
    /// <summary>
    /// Awaited only on the load that turns StopSchedule from null into a list, so a view can react
    /// to the first schedule and not to every timer refresh.
    /// </summary>
    public Func<Task>? StopScheduleLoaded { get; set; } = default;
    public List<Arrival>? UpcomingArrivals
    {
        get => _upcomingArrivals;
        set => SetProperty(ref _upcomingArrivals, value);
    }
    public List<ScheduleRow>? StopSchedule
    {
        get => _stopSchedule;
        set => SetProperty(ref _stopSchedule, value);
    }

    /// <summary>
    /// Allows one LoadStopSchedule at a time; timer ticks start loads on the thread pool, so
    /// overlapping ticks wait here instead of writing Arrivals and StopSchedule together.
    /// </summary>
    private readonly SemaphoreSlim _loadScheduleSemaphore = new SemaphoreSlim(1, 1);
    /// <summary>
    /// Volatile because ViewDestroy and Reset write it while loads on thread-pool threads read it.
    /// </summary>
    private volatile bool _viewDestroyed;
    private readonly ISytaRioApiService _apiService;
    private readonly ITimerService _stopScheduleTimerService;

    public IBindableDataService DataService { get; } =
        MvvmCross.Mvx.IoCProvider!.Resolve<IBindableDataService>();

    public StopViewModel()
    {
        _apiService = MvvmCross.Mvx.IoCProvider!.Resolve<ISytaRioApiService>();
        _stopScheduleTimerService = MvvmCross.Mvx.IoCProvider!.Resolve<ITimerService>();
        _stopScheduleTimerService.Timeout = Constants.Settings.StopScheduleRefreshTimeout;
        // The tick starts a background load and returns at once without waiting, leaving the
        // semaphore to keep loads in order.
        _stopScheduleTimerService.Tick += (s, e) =>
        {
            _ = Task.Run(LoadStopSchedule);
        };

        // Back navigation closes without the callback; ViewDestroy fires the callback only when
        // the view goes away by other means.
        NavigateBack = new MvxAsyncCommand(CloseWithoutCallback);
        LoadStopScheduleCommand = new MvxAsyncCommand(
            LoadStopSchedule, 
            CanLoadStopSchedule
        );
        ShowScheduleCommand = new MvxAsyncCommand(
            OnShowSchedule,
            CanShowSchedule
        );
        TrackBusStopCommand = new MvxAsyncCommand(OnTrackBusStop);
        ChangeDirectionCommand = new MvxAsyncCommand(OnChangeDirection);
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        var stopParameter = GetParameter<Parameter>();
        Prepare(stopParameter);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // Set before the timer is stopped so that a load finishing afterwards sees it and does not
        // start the timer again.
        _viewDestroyed = true;
        _stopScheduleTimerService.Stop();

        // The pattern copies the callback into a local, so the background task calls the callback
        // held at this moment.
        if (_onCallback is {} onCallback)
        {
            _ = Task.Run(async () => await onCallback(this, null));
        }
    }

    private void Prepare(Parameter stopParameter)
    {
        // The route comes only from the direction, so when Direction is null _route and the route
        // properties keep whatever an earlier Prepare set.
        _direction = stopParameter.Direction;
        if (_direction is not null)
        {
            _route = _direction.RouteReference;
            DirectionName = LocalizationHelper.LocalizeDirection(_direction.ShortTitle);
            UpcomingArrivals = _direction.UpcomingArrivals;
        }
        if (_route is not null)
        {
            // Example: Number "12" and NameLong "Main St" give "12 Main St".
            RouteName = _route.Number + ' ' + _route.NameLong;
            RouteNumber = _route.Number;
            RouteNameLong = _route.NameLong;
            RouteColor = _route.RouteColor;
            RouteType = _route.RouteType;
        }

        _stop = stopParameter.Stop;
        if (_stop is not null)
        {
            StopName = _stop.DisplayNameWithStopCode;
        }

        _onCallback = stopParameter.OnCallback;
        _onTrackBusStop = stopParameter.OnTrackBusStop;
        _onChangeDirection = stopParameter.OnChangeDirection;
    }

    public async Task Reset(Parameter stopParameter)
    {
        // The timer is stopped first so no tick refreshes the data while the new stop is prepared;
        // the LoadStopSchedule below starts it again after loading.
        _stopScheduleTimerService.Stop();
        _viewDestroyed = false;
        Prepare(stopParameter);
        await RaiseAllPropertiesChanged();
        await LoadStopSchedule();
    }

    private async Task CloseWithoutCallback()
    {
        // Clearing the callback first means the ViewDestroy that follows this close has nothing to
        // invoke.
        _onCallback = null;
        await NavigationService.Close(this);
    }

    /// <summary>
    /// Enabled only until the first schedule arrives and while no job named after LoadStopSchedule
    /// is active.
    /// </summary>
    private bool CanLoadStopSchedule() =>
        StopSchedule is null && !JobsScope.IsJobActive(nameof(LoadStopSchedule));
    private async Task LoadStopSchedule()
    {
        try
        {
            await _loadScheduleSemaphore.WaitAsync();
            // The scope marks this job active for its duration, which CanLoadStopSchedule checks
            // to disable the command during a load.
            using (new TracedJobsScope(nameof(LoadStopSchedule)))
            {
                // Returning here leaves the whole method: the finally still releases the
                // semaphore, but the timer is not started.
                if (_route is null || 
                    _direction is null ||
                    _stop is null) { return; }

                // Realtime-only data is requested only when the route's organization id equals
                // this fixed value.
                var realtimeOnly = _route.OrganizationId == "DcCi";
                // The reply replaces the direction's Arrivals, and UpcomingArrivals is read back
                // from the direction only after UpdateArrivals has run on them.
                _direction.Arrivals =
                    await ApiHelpers.ProcessApiRequest(() =>
                    _apiService.GetStopSchedule(
                        _stop.StopId,
                        _route.Id,
                        _direction.Cardinal,
                        DateTime.UtcNow,
                        realtimeOnly));
                _direction.UpdateArrivals();

                UpcomingArrivals = _direction.UpcomingArrivals;
                if (UpcomingArrivals is not null)
                {
                    // Only arrivals that carry OnStop data reach the schedule.
                    var onStop = UpcomingArrivals
                        .Where(i => i.OnStop is not null)
                        .Select(i => i.OnStop!);

                    // Captured before the assignment so that StopScheduleLoaded runs only on the
                    // first null-to-list change.
                    var wasStopScheduleNull = StopSchedule is null;
                    // Arrivals are sorted by time and grouped by hour, with each row taking the
                    // first time of its hour. Example: 9:05, 9:40 and 10:10 give two rows, 9:05
                    // holding 9:05 and 9:40, and 10:10 holding only 10:10. A row is Current if any
                    // of its times is current and Canceled only if every time is canceled.
                    StopSchedule = 
                        onStop
                        .OrderBy(i => i.LocalRealtimeTime)
                        .GroupBy(i => i.LocalRealtimeTime.Hour)
                        .Select(i =>
                        {
                            var scheduleArrival = i.First();
                            var times = i.Select(a => new ScheduleArrival
                            {
                                Time = a.LocalRealtimeTime,
                                Current = a.IsRealtimeNotCanceled,
                                Canceled = a.IsCanceled
                            }).ToList();
                            return new ScheduleRow
                            {
                                Time = scheduleArrival.LocalRealtimeTime,
                                Times = times,
                                Current = times.Any(e => e.Current),
                                Canceled = times.All(g => g.Canceled)
                            };
                        }).ToList();

                    if (wasStopScheduleNull && StopScheduleLoaded is not null)
                    {
                        await StopScheduleLoaded();
                    }
                }
            }

            // The timer starts once after a completed load and later loads leave it running. The
            // second check stops it again if ViewDestroy ran between the first check and Start.
            if (!_viewDestroyed && !_stopScheduleTimerService.IsEnabled)
            {
                _stopScheduleTimerService.Start();
                if (_viewDestroyed)
                {
                    _stopScheduleTimerService.Stop();
                }
            }
        }
        finally
        {
            _loadScheduleSemaphore.Release();
        }
    }
    
    /// <summary>
    /// Allows the schedule view only when route id and name, stop id and name, and direction
    /// cardinal are all known.
    /// </summary>
    private bool CanShowSchedule() =>
        _route?.Id is not null
        && _route?.Name is not null
        && _stop?.StopId is not null
        && _stop?.StopName is not null
        && _direction?.Cardinal is not null;

    private async Task OnShowSchedule()
    {
        var routes = await ApiHelpers.ProcessApiRequest(() 
            => _apiService.GetRoutes(Constants.AppBrand.OrganizationId));
            
        // _route! relies on CanShowSchedule; when the request returns null or no route matches
        // this id, nothing opens.
        var routeInfo = routes?.FirstOrDefault(i => i.RouteId == _route!.Id);
        if (routeInfo is not null)
        {
            var routeInfoViewModel = new RouteInfoViewModel();
            await NavigationService.Navigate<object>(routeInfoViewModel, new RouteInfoViewModel.Parameter
            {
                ShowAsSheet = true,
                Route = routeInfo,
                OnCallback = async (sender, e) =>
                {
                    await NavigationService.Close(routeInfoViewModel);
                    if (CloseCommand.CanExecute())
                    {
                        await CloseCommand.ExecuteAsync();
                    }
                }
            });
        }
    }

    private async Task OnTrackBusStop()
    {
        if (_onTrackBusStop is not null)
        {
            await _onTrackBusStop(this);
        }
    }

    private async Task OnChangeDirection()
    {
        if (_onChangeDirection is not null)
        {
            await _onChangeDirection(this);
        }
    }

    /// <summary>
    /// The delegates are excluded from JSON so serializing the parameter skips them; Direction
    /// defaults to null! but Prepare copes with null.
    /// </summary>
    public class Parameter : CallbackParameter
    {
        public DirectionInfoItemViewModel Direction { get; set; } = null!;
        public Stop? Stop { get; set; }
        [JsonIgnore]
        public Func<StopViewModel, Task>? OnTrackBusStop { get; set; }
        [JsonIgnore]
        public Func<StopViewModel, Task>? OnChangeDirection { get; set; }
    }
}
