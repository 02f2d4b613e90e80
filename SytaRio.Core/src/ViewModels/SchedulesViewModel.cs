/*
 * Drives a schedules screen: it loads the agencies for the app's branding, selects the first one,
 * loads that agency's routes and shows a filtered subset of them as VisibleRoutes. Start loads
 * agencies before routes because LoadRoutes reads SelectedAgencyId. Picking another agency reloads
 * the routes. Filtering combines service types chosen in FiltersViewModel with the search text.
 * LoadRoutes and SearchAndSetVisibleRoutes share one semaphore, so refilling AllRoutes and a
 * filtering pass never overlap.
 */
using ALVETRA.Xamarin.Core.Entities;
using MvvmCross.Commands;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels;

public class SchedulesViewModel : ScheduleBaseViewModel
{
    #region COLLECTIONS

    /// <summary>
    /// Filled by LoadAgencies; the current agency is the one with IsSelected set.
    /// </summary>
    public SmartCollection<ScheduleAgencyViewModel> Agencies { get; } = [];

    /// <summary>
    /// Every route of SelectedAgencyId; changed only inside LoadRoutes while it holds
    /// _onSearchLock.
    /// </summary>
    public SmartCollection<ScheduleRouteViewModel> AllRoutes { get; } = [];

    /// <summary>
    /// Output of the latest filtering pass, replaced as a whole.
    /// </summary>
    public SmartCollection<ScheduleRouteViewModel> VisibleRoutes { get; } = [];

    #endregion

    #region PROPERTIES

    public string Title => AppStrings.RouteInfoViewTitle;

    /// <summary>
    /// The agency picker shows only with two or more agencies. LoadAgencies raises this by hand,
    /// because changing Agencies.Count does not notify it.
    /// </summary>
    public bool AgenciesVisible => Agencies != null && Agencies.Count > 1;

    public MvxAsyncCommand ShowFilters { get; }

    public MvxCommand<ScheduleAgencyViewModel> AgencySelectedCommand { get; }

    public MvxAsyncCommand<ScheduleRouteViewModel> RouteSelectedCommand { get; }

    #endregion

    #region PUBLIC PROPERTIES

    public string SelectedAgencyId
    {
        get => _selectedAgencyId;
        set => SetProperty(ref _selectedAgencyId, value);
    }

    public string SelectedRouteId
    {
        get => _selectedRouteId;
        set => SetProperty(ref _selectedRouteId, value);
    }

    public string SelectedRouteName
    {
        get => _selectedRouteName;
        set => SetProperty(ref _selectedRouteName, value);
    }

    public string SearchText
    {
        get => _searchText;
        // Each keystroke starts a background filtering pass; the passes run one at a time, each
        // with the search text of its turn, so the last one decides VisibleRoutes.
        set => SetProperty(ref _searchText, value, () => Task.Run(async () => await SearchAndSetVisibleRoutes()));
    }

    /// <summary>
    /// With no service type chosen, the label gets the all-routes string; otherwise it gets one
    /// string value per chosen type.
    /// </summary>
    public string FiltersLabel
    {
        get
        {
            List<string> states = [];
            if (_serviceTypes != null && _serviceTypes.Count > 0)
                states.AddRange(_serviceTypes.Select(i => i.GetStringValue()));
            else
                states.Add(AppStrings.SchedulesViewFilterAllRoutes);
                
            return FiltersViewModel.GetFiltersLabel(states);
        }
    }

    #endregion

    #region PRIVATE PROPERTIES

    string _selectedAgencyId;

    string _selectedRouteId;

    string _selectedRouteName;

    string _searchText;

    /// <summary>
    /// An empty list means no service-type filter, so every route passes that step.
    /// </summary>
    List<ServiceType> _serviceTypes = [];
    /// <summary>
    /// One slot, so LoadRoutes and SearchAndSetVisibleRoutes run one at a time. SemaphoreSlim is
    /// not reentrant, so LoadRoutes must release it before it calls the search.
    /// </summary>
    readonly SemaphoreSlim _onSearchLock = new(1, 1);

    #endregion

    #region CONSTRUCTOR

    public SchedulesViewModel()
    {
        // True lets the command run again while an earlier run is still pending.
        // RouteSelectedCommand passes false, so it can't start a second run while a navigation is
        // still running.
        ShowFilters = new MvxAsyncCommand(OnShowFilters, null, true);

        // The async lambda sits inside a synchronous command, so Execute returns before the routes
        // have reloaded.
        AgencySelectedCommand = new MvxCommand<ScheduleAgencyViewModel>(async (i) => await OnAgencySelectedCommand(i));

        RouteSelectedCommand = new MvxAsyncCommand<ScheduleRouteViewModel>(OnRouteSelectedCommand, null, false);
    }

    #endregion

    #region OVERRIDE METHODS

    /// <summary>
    /// Start is an override of a void method, so it is async void; the two loads still run in
    /// sequence.
    /// </summary>
    public override async void Start()
    {
        base.Start();

        await LoadData(LoadAgencies);

        await LoadData(LoadRoutes);
    }

    #endregion

    #region PRIVATE METHODS

    async Task LoadAgencies()
    {
        Agencies.Clear();

        // Get Agencies
        var items = await ApiHelpers.ProcessApiRequest(() => _apiService.GetAgenciesByBranding());

        // With no agencies, SelectedAgencyId keeps its value (null on the first Start), and
        // LoadRoutes then returns with AllRoutes empty.
        if (items != null && items.Count > 0)
        {
            // Add Agencies
            Agencies.AddRange(items.Select(i => new ScheduleAgencyViewModel { Id = i.OrgId, Name = i.OrgName }));

            // Select First Agency
            Agencies.FirstOrDefault().IsSelected = true;

            // set selected agency Id
            SelectedAgencyId = Agencies.FirstOrDefault().Id;
        }

        await RaisePropertyChanged(() => AgenciesVisible);
    }

    async Task LoadRoutes()
    {
        await _onSearchLock.WaitAsync();
        try
        {
            AllRoutes.Clear();

            // This return leaves the method after the finally block, so the search pass below does
            // not run.
            if (SelectedAgencyId == null)
                return;

            var routes = await ApiHelpers.ProcessApiRequest(() => _apiService.GetRoutes(SelectedAgencyId));
            if (routes != null)
            {
                AllRoutes.AddRange(routes.Select(i => new ScheduleRouteViewModel(i)));
            }
        }
        finally
        {
            _onSearchLock.Release();
        }

        // After the lock is released, as the search takes it too.
        await SearchAndSetVisibleRoutes();
    }

    async Task OnAgencySelectedCommand(ScheduleAgencyViewModel agency)
    {
        SelectedAgencyId = agency.Id;
        // Clears the old flag before setting the new one. If the chosen agency was already
        // selected, both lines hit the same item and it ends up selected.
        Agencies.FirstOrDefault(i => i.IsSelected).IsSelected = false;
        Agencies.FirstOrDefault(i => i.Id == SelectedAgencyId).IsSelected = true;

        // Get Routes
        await LoadData(LoadRoutes);
    }

    async Task OnRouteSelectedCommand(ScheduleRouteViewModel routeViewModel)
    {
        // navigate to route view model
        await ShowViewModel<RouteInfoViewModel>(new RouteInfoViewModel.Parameter { Route = routeViewModel.Route });
    }

    async Task SearchAndSetVisibleRoutes()
    {
        await _onSearchLock.WaitAsync();
        try
        {
            List<ScheduleRouteViewModel> routes = [];

            // All routes
            if (!_serviceTypes.Any())
            {
                if (!string.IsNullOrEmpty(SearchText?.Trim()))
                {
                    // only search
                    routes = AllRoutes.Where(i => i.Name.ToLowerInvariant().Trim().Contains(SearchText?.ToLowerInvariant().Trim())).ToList();
                }
                else
                {
                    // get all routes
                    routes.AddRange(AllRoutes);
                }
            }
            else
            {
                // get routes with selected chips
                var filteredRoutes = AllRoutes.Where(i => _serviceTypes.ToApiValues().Contains(i.Route.ServiceType)).ToList();

                // only search
                if (!string.IsNullOrEmpty(SearchText?.Trim()))
                {
                    // search within the filtered routes
                    routes = filteredRoutes.Where(i => i.Name.ToLowerInvariant().Trim().Contains(SearchText?.ToLowerInvariant().Trim())).ToList();
                }
                else
                {
                    // get routes with selected chips
                    routes.AddRange(filteredRoutes);
                }
            }

            // VisibleRoutes is bound to the UI, so it is swapped on the main thread.
            InvokeOnMainThread(() => VisibleRoutes.Reset(routes));
        }
        finally
        {
            _onSearchLock.Release();
        }
    }

    async Task OnShowFilters()
    {
        // Sends the current service types as the initial filter; the chosen filters come back
        // through OnFiltersChanged.
        FiltersViewModel.Parameter parameter = new()
        {
            Filters = new Dictionary<Filter, object> { { Filter.ServiceType, _serviceTypes } },
            OnFiltersChanged = OnFiltersChanged
        };
        await ShowViewModel<FiltersViewModel>(parameter);
    }

    async Task OnFiltersChanged(FiltersViewModel sender, Dictionary<Filter, List<object>> filters)
    {
        foreach (var item in filters)
        {
            switch (item.Key)
            {
                case Filter.ServiceType:
                    // Replaces the whole list by casting each returned object to ServiceType.
                    // Unknown filter keys are ignored, and an empty list removes the filter.
                    _serviceTypes = item.Value.Select(i => (ServiceType)i).ToList();
                    break;
            }
        }

        // Filters first, so the routes shown match the new label raised next.
        await SearchAndSetVisibleRoutes();

        await RaisePropertyChanged(() => FiltersLabel);
    }

    #endregion
}
