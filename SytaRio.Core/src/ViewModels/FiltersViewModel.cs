/*
 * Lets the user edit a set of filters on their own screen. Initialize takes the caller's callbacks
 * and selected values and turns them into picker item lists in Filters. Each filter opens a
 * PickerViewModel, and the picked items are written back as Selected flags on those items. Apply
 * navigates back and hands the caller each filter's selected keys, while Reset navigates back and
 * calls the reset callback. With exactly one filter, its picker opens by itself and a pick applies
 * at once.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels.Generic;

namespace SytaRio.Core.ViewModels;

public class FiltersViewModel : BaseViewModel
{
    private Func<FiltersViewModel, Task> _onReset;
    /// <summary>
    /// Required callback, checked in Initialize, that receives the selected keys of each filter on
    /// apply.
    /// </summary>
    private Func<FiltersViewModel, Dictionary<Filter, List<object>>, Task> _onFiltersChanged;
    /// <summary>
    /// These three lists set the picker options in ShowFilterPicker; ServiceType is in all three,
    /// so it gets a multi-select picker with All and Clear buttons.
    /// </summary>
    private readonly List<Filter> _filtersWithClearButton = new List<Filter> { Filter.ServiceType };
    private readonly List<Filter> _filtersWithAllButton = new List<Filter> { Filter.ServiceType };
    private readonly List<Filter> _multiSelectFilters = new List<Filter> { Filter.ServiceType };
    /// <summary>
    /// Counts every entry the caller passed, including ones SetupFilters does not turn into
    /// pickers, so it can exceed Filters.Count; it stays 0 when no filters were passed.
    /// </summary>
    public int TotalFiltersCount { get; set; }
    public string Title => AppStrings.FiltersViewTitle;
    public string? MainActionTitle => AppStrings.Apply;
    public string? ResetActionTitle => AppStrings.Reset;
    public MvxAsyncCommand ApplyFiltersCommand { get; }
    public MvxAsyncCommand ResetFiltersCommand { get; }
    public MvxAsyncCommand<KeyValuePair<Filter, List<PickerItem>>> ShowFilterPickerCommand { get; }
    public Dictionary<Filter, List<PickerItem>> Filters { get; } = new Dictionary<Filter, List<PickerItem>>();
    public FiltersViewModel()
    {
        ApplyFiltersCommand = new MvxAsyncCommand(ApplyFilters);
        // CanExecute reads _onReset at call time, so the command becomes usable once Initialize
        // has stored the callback.
        ResetFiltersCommand = new MvxAsyncCommand(ResetFilters, () => _onReset != null);
        ShowFilterPickerCommand = new MvxAsyncCommand<KeyValuePair<Filter, List<PickerItem>>>(ShowFilterPicker);
    }
    /// <summary>
    /// Null or empty input gives All and duplicates are dropped. A single distinct label is
    /// returned as is, even when empty; otherwise empty labels are removed and the rest joined. For
    /// example, Bus, Bus and an empty label reduce to Bus plus the empty label, then to Bus.
    /// </summary>
    public static string? GetFiltersLabel(List<string> filters)
    {
        if (filters == null || filters.Count == 0) return "All";
        filters = filters.Distinct().ToList();
        if (filters.Count == 1) return filters.First();
        filters.Remove(string.Empty);
        return string.Join(", ", filters);
    }
    /// <summary>
    /// Only OnFiltersChanged is required: OnReset may be null, and null Filters leave the view
    /// model with no filters.
    /// </summary>
    public override async Task Initialize()
    {
        await base.Initialize();
        var parameter = GetParameter<Parameter>();
        if (parameter.OnFiltersChanged == null)
        {
            throw new ArgumentException($"{nameof(Parameter.OnFiltersChanged)} should be set.");
        }
        _onFiltersChanged = parameter.OnFiltersChanged;
        _onReset = parameter.OnReset;
        SetupFilters(parameter.Filters);
    }
    public override void ViewCreated()
    {
        base.ViewCreated();
        if (TotalFiltersCount == 1 && Filters.Count == 1)
        {
            // Showing the picker for the only filter if there it's the only filter.
            var filter = Filters.First();
            // The picker is opened without being awaited, so ViewCreated returns at once, and it
            // appears without animation or back navigation.
            Task.Run(async () =>
            {
                await ShowFilterPicker(filter, true);
            });
        }
    }
    /// <summary>
    /// Only ServiceType entries become pickers, and a value that is not a List&lt;ServiceType&gt;
    /// counts as nothing selected.
    /// </summary>
    private void SetupFilters(Dictionary<Filter, object> filtersWithSelectedValues)
    {
        if (filtersWithSelectedValues == null)
        {
            return;
        }
        TotalFiltersCount = filtersWithSelectedValues.Count;
        foreach (var filterWithSelectedValues in filtersWithSelectedValues)
        {
            if (filterWithSelectedValues.Key == Filter.ServiceType)
            {
                var selectedItems = filterWithSelectedValues.Value as List<ServiceType> ?? new List<ServiceType>();
                Filters.Add(filterWithSelectedValues.Key, PickerItem.FromEnum(selectedItems));
            }
        }
    }
    private async Task ShowFilterPicker(KeyValuePair<Filter, List<PickerItem>> filter)
    {
        await ShowFilterPicker(filter, false);
    }
    /// <summary>
    /// The picker's Title is the filter's display string, which OnFilterItemsPicked matches to find
    /// the filter again.
    /// </summary>
    private async Task ShowFilterPicker(KeyValuePair<Filter, List<PickerItem>> filter, bool noBackNavigation)
    {
        PickerViewModel.Parameter parameter = new PickerViewModel.Parameter
        {
            Title = filter.Key.GetStringValue(),
            Items = filter.Value,
            MultiSelect = _multiSelectFilters.Contains(filter.Key),
            WithAllButton = _filtersWithAllButton.Contains(filter.Key),
            WithClearButton = _filtersWithClearButton.Contains(filter.Key),
            NoBackNavigation = noBackNavigation,
            OnItemsPicked = OnFilterItemsPicked
        };
        if (noBackNavigation)
        {
            await this.ShowViewModelWithoutAnimation<PickerViewModel>(parameter);
        }
        else
        {
            await this.ShowViewModel<PickerViewModel>(parameter);
        }
    }
    /// <summary>
    /// An item is marked Selected when a picked item has an equal int, long or string key. Items
    /// with keys of other types are cleared, and a null list clears every item.
    /// </summary>
    private async Task OnFilterItemsPicked(PickerViewModel sender, List<PickerItem> items)
    {
        var selectedFilter = Filters.FirstOrDefault(i => i.Key.GetStringValue() == sender.Title);
        foreach (var filter in selectedFilter.Value)
        {
            if (items == null)
            {
                filter.Selected = false;
                continue;
            }
            switch (filter.Key)
            {
                case int intKey:
                    filter.Selected = items.Any(i => (int?)i.Key == intKey);
                    break;
                case long longKey:
                    filter.Selected = items.Any(i => (long)i.Key == longKey);
                    break;
                case string stringKey:
                    filter.Selected = items.Any(i => (string)i.Key == stringKey);
                    break;
                default:
                    filter.Selected = false;
                    break;
            }
        }
        // Only nested Selected flags changed, so bindings on Filters are notified explicitly.
        await RaisePropertyChanged(() => Filters);
        // If there's only one filter, applying directly without clicking Apply action button.
        if (TotalFiltersCount == 1 && ApplyFiltersCommand.CanExecute())
        {
            await ApplyFiltersCommand.ExecuteAsync();
        }
    }
    /// <summary>
    /// Leaves the screen first, then sends each filter's selected keys in item order; a filter with
    /// nothing selected maps to an empty list.
    /// </summary>
    private async Task ApplyFilters()
    {
        if (NavigateBack.CanExecute())
        {
            await NavigateBack.ExecuteAsync();
        }
        if (_onFiltersChanged != null)
        {
            Dictionary<Filter, List<object>> filtersWithSelectedValues = Filters.ToDictionary(i => i.Key, i => i.Value
                .Where(j => j.Selected)
                .Select(j => j.Key)
                .ToList());
            await _onFiltersChanged(this, filtersWithSelectedValues);
        }
    }
    private async Task ResetFilters()
    {
        if (NavigateBack.CanExecute())
        {
            await NavigateBack.ExecuteAsync();
        }
        if (_onReset != null)
        {
            await _onReset(this);
        }
    }
    /// <summary>
    /// The two callbacks carry JsonIgnore, so Json.NET serializes only Filters.
    /// </summary>
    public class Parameter
    {
        public Dictionary<Filter, object>? Filters { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Func<FiltersViewModel, Task>? OnReset { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Func<FiltersViewModel, Dictionary<Filter, List<object>>, Task>? OnFiltersChanged { get; set; }
    }
}
