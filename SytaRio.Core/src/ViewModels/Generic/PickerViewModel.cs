/*
 * Drives a single-select or multi-select list screen. Initialize reads a Parameter, requires
 * exactly one of the two picked callbacks, snapshots the initial items as clones, and loads the
 * originals into AllItems. VisibleItems is derived from AllItems through the optional search
 * callback, which reruns whenever SearchText changes and after Reload. A semaphore keeps Search
 * from reading AllItems while Reload replaces it. Done reports the current selection and Cancel
 * reports the snapshot, both after navigating back unless that is suppressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using SytaRio.Core.Localization;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Entities;

namespace SytaRio.Core.ViewModels.Generic
{
    public class PickerViewModel : BaseViewModel
    {
        /// <summary>
        /// Navigation parameter. The callback properties are excluded from JSON serialization,
        /// unlike the flags, titles and items.
        /// </summary>
        public class Parameter
        {
            public bool WithAllButton { get; set; }
            public bool WithClearButton { get; set; }
            public bool WithStatus { get; set; }
            public bool NoBackNavigation { get; set; }
            /// <summary>
            /// Null lets InitializeFromParameter choose the mode from which callback is set.
            /// </summary>
            public bool? MultiSelect { get; set; }
            public string Title { get; set; }
            public string DoneTitle { get; set; }
            public List<PickerItem> Items { get; set; }


            [JsonIgnore]
            public Func<PickerViewModel, string, List<PickerItem>, Task<List<PickerItem>>> OnSearch { get; set; }
            [JsonIgnore]
            public Func<PickerViewModel, Task<List<PickerItem>>> OnReload { get; set; }
            [JsonIgnore]
            public Func<PickerViewModel, PickerItem, Task> OnItemPicked { get; set; }
            [JsonIgnore]
            public Func<PickerViewModel, List<PickerItem>, Task> OnItemsPicked { get; set; }
        }

        /// <summary>
        /// Single-slot, non-reentrant lock shared by Search and Reload around reading and replacing
        /// AllItems.
        /// </summary>
        private readonly SemaphoreSlim _onLoadLock = new SemaphoreSlim(1, 1); 
        
        private bool _isLoading;
        private string _title;
        private string _searchText;
        private string _status;
        /// <summary>
        /// Clones of the items passed in, so selection changes made on screen do not reach them.
        /// Cancel reports from this snapshot.
        /// </summary>
        public List<PickerItem> _initialItems;
        private Func<PickerViewModel, string, List<PickerItem>, Task<List<PickerItem>>> _onSearch;
        private Func<PickerViewModel, Task<List<PickerItem>>> _onReload;
        private Func<PickerViewModel, PickerItem, Task> _onItemPicked;
        private Func<PickerViewModel, List<PickerItem>, Task> _onItemsPicked;
        private string _cancelTitle = AppStrings.Cancel;
        private string _allTitle = AppStrings.PickerViewAll;
        private string _clearTitle = AppStrings.PickerViewClear;
        public string DoneTitle { get; private set; } = AppStrings.Done;
        public bool WithAllButton { get; private set; }
        public bool WithClearButton { get; private set; }
        public bool WithStatus { get; private set; }
        public bool NoBackNavigation { get; set; }
        public bool MultiSelect { get; private set; }
        public bool WithSearch { get; private set; }
        public string CancelTitle => _cancelTitle;
        public string AllTitle => _allTitle;
        public string ClearTitle => _clearTitle;
        public SmartCollection<PickerItem> AllItems { get; } = new SmartCollection<PickerItem>();
        public SmartCollection<PickerItem> VisibleItems { get; } = new SmartCollection<PickerItem>();
        public MvxAsyncCommand SelectVisibleItemsCommand { get; }
        public MvxAsyncCommand UnselectVisibleItemsCommand { get; }
        public MvxAsyncCommand ReloadCommand { get; private set; }
        public MvxAsyncCommand CancelCommand { get; }
        public MvxAsyncCommand DoneCommand { get; }
        public MvxAsyncCommand<PickerItem> SelectCommand { get; }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }
        
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        
        public string SearchText
        {
            get => _searchText;
            // A change starts the search on a thread-pool task without awaiting it, so the setter
            // returns before VisibleItems is updated.
            set => SetProperty(ref _searchText, value,
                () => Task.Run(async () =>
                {
                    await SearchAndSetVisibleItems();
                }));
        }
        
        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public PickerViewModel()
        {
            CancelCommand = new MvxAsyncCommand(Cancel);
            DoneCommand = new MvxAsyncCommand(Done);
            SelectCommand = new MvxAsyncCommand<PickerItem>(Select);
            SelectVisibleItemsCommand = new MvxAsyncCommand(SelectVisibleItems, CanSelectVisibleItems);
            UnselectVisibleItemsCommand = new MvxAsyncCommand(UnselectVisibleItems, CanUnselectVisibleItems);
        }
        
        private void InitializeFromParameter()
        {
            var parameter = GetParameter<Parameter>();

            // Exactly one of the two callbacks must be set. Having neither or both throws here,
            // before any state is assigned.
            if (parameter.OnItemPicked == null && parameter.OnItemsPicked == null)
            {
                throw new ArgumentException("Either OnItemPicked or OnItemsPicked should be set.");
            }

            if (parameter.OnItemPicked != null && parameter.OnItemsPicked != null)
            {
                throw new ArgumentException("Only OnItemPicked or OnItemsPicked should be set.");
            }

            _onItemPicked = parameter.OnItemPicked;
            _onItemsPicked = parameter.OnItemsPicked;

            _onSearch = parameter.OnSearch;
            WithSearch = _onSearch != null;

            _onReload = parameter.OnReload;
            // Without a reload callback, ReloadCommand stays null.
            if (_onReload != null)
            {
                ReloadCommand = new MvxAsyncCommand(Reload, CanReload);                
            }

            // An explicit MultiSelect value wins. Otherwise null with OnItemsPicked set gives
            // true, and with OnItemPicked set gives false.
            MultiSelect = parameter.MultiSelect ?? _onItemsPicked != null;

            WithAllButton = parameter.WithAllButton;
            WithClearButton = parameter.WithClearButton;
            WithStatus = parameter.WithStatus;
            NoBackNavigation = parameter.NoBackNavigation;
            Title = parameter.Title;

            if (!string.IsNullOrEmpty(parameter.DoneTitle))
            {
                DoneTitle = parameter.DoneTitle;
            }
            // The clones are taken before loading, so the snapshot keeps the caller's initial
            // selection.
            _initialItems = parameter.Items?.Select(i => i.Clone()).ToList();
            SetAllItems(parameter.Items);
        }
        
        public override async Task Initialize()
        {
            await base.Initialize();

            // Parameters must be applied first, because the initial search reads AllItems and the
            // search callback.
            InitializeFromParameter();

            await SearchAndSetVisibleItems();
        }
        
        public static Task<List<PickerItem>> OnPickerItemSearch(PickerViewModel sender, string search, List<PickerItem> items) 
        {
            // Callers pass non-whitespace text, since Search checks for it. The match is
            // case-insensitive against Value or Info, so " bus " matches a Value of "Night Bus".
            // Items with both Value and Info null never match.
            search = search.Trim();
            
           return Task.FromResult(items.Where(i => 
                    ( i.Value != null && i.Value.Contains(search, StringComparison.OrdinalIgnoreCase) )
                    || 
                    ( i.Info != null && i.Info.Contains(search, StringComparison.OrdinalIgnoreCase) )
                    )
                    .ToList());
        }
        
        private void RaiseCanExecuteCommands()
        {
            SelectVisibleItemsCommand.RaiseCanExecuteChanged();
            UnselectVisibleItemsCommand.RaiseCanExecuteChanged();
        }
        
        private void SetAllItems(List<PickerItem> items)
        {
            // A null or empty list empties the collection. The Count check skips Clear when it is
            // already empty.
            if (items != null && items.Count > 0)
            {
                AllItems.Reset(items);
            }
            else if (AllItems.Count > 0)
            {
                AllItems.Clear();
            }
        }
        
        private void SetVisibleItems(List<PickerItem> items = null)
        {
            if (items != null && items.Count > 0)
            {
                VisibleItems.Reset(items);
            }
            else if (VisibleItems.Count > 0)
            {
                VisibleItems.Clear();
            }
        }
        
        private async Task<List<PickerItem>> Search()
        {
            await _onLoadLock.WaitAsync();
            // AllItems is copied inside the lock, and the lock is held across the search callback.
            // With no callback or blank search text, every item is returned.
            var items = AllItems.ToList();
            try
            {
                if (_onSearch != null && !string.IsNullOrWhiteSpace(_searchText))
                {
                    items = await _onSearch(this, _searchText, items);
                }
            }
            finally 
            {
                _onLoadLock.Release();
            }
            return items;
        }
        
        private async Task SearchAndSetVisibleItems()
        {
            // After VisibleItems changes, the select and unselect commands re-evaluate their
            // enabled state and the status text is rebuilt.
            SetVisibleItems(await Search());
            
            RaiseCanExecuteCommands();
            UpdateStatus();
        }
        
        private void UpdateStatus()
        {
            var statusList = new List<string>();
            
            // Items with a null Key are left out of the counts. Example: search text is set, 3
            // keyed items are visible, and 2 of 10 keyed items are selected in multi-select,
            // giving "3 Found | 2 From 10 selected".
            if (!string.IsNullOrWhiteSpace(_searchText))
            {
                statusList.Add($"{VisibleItems.Count(i => i.Key != null)} Found");
            }

            if (MultiSelect)
            {
                var allItemsCount = AllItems.Count(i => i.Key != null);
                var selectedItemsCount = AllItems.Count(i => i.Key != null && i.Selected == true);
                // A selected item with a null Key counts as everything selected. In the example
                // above, that gives "10 From 10 selected".
                var anyAllSelectableItem = AllItems.Any(i => i.Key == null && i.Selected == true);
                statusList.Add($"{(anyAllSelectableItem ? allItemsCount : selectedItemsCount )} From {allItemsCount} selected");
            }

            Status = string.Join(" | ", statusList);
        }
        
        private bool CanReload()
        {
            return _onReload != null && !IsLoading;
        }
        
        private async Task Reload()
        {
            // This guard ignores a call while a reload is already running. CanReload also drives
            // the command's enabled state.
            if (!CanReload()) return;
            
            try
            {
                await _onLoadLock.WaitAsync(); 
                try
                {
                    IsLoading = true;
                    ReloadCommand.RaiseCanExecuteChanged();
                    
                    // The callback's list replaces AllItems. The _initialItems snapshot is
                    // untouched, so Cancel still reports the selection from before the reload.
                    SetAllItems(await _onReload(this));
                    
                }
                finally 
                {
                    _onLoadLock.Release();
                }

                // The search runs only after the lock is released, because Search waits on the
                // same non-reentrant semaphore and would block forever if called inside it.
                await SearchAndSetVisibleItems();
            }
            finally
            {
                // IsLoading is reset and the command re-enabled even when the reload callback
                // throws.
                IsLoading = false;
                ReloadCommand.RaiseCanExecuteChanged();
            }
        }
        
        private async Task Cancel()
        {
            // Navigation happens before the callback runs. NoBackNavigation leaves the screen open
            // while still reporting.
            if (!NoBackNavigation && NavigateBack.CanExecute())
            {
                await NavigateBack.ExecuteAsync();
            }

            if (!MultiSelect && _onItemPicked != null)
            {
                // Single-select reports the initially selected item only when exactly one was
                // selected. Zero, several, or a null snapshot all report null.
                var selectedItems = _initialItems == null ? null : _initialItems.Count(i => i.Selected) != 1 ? null : _initialItems.FirstOrDefault(i => i.Selected);    
                await _onItemPicked(this, selectedItems);
            }
            else if (_onItemsPicked != null)
            {
                // Multi-select reports the snapshot's selected items. This is null when no items
                // were passed in, but an empty list when none were selected.
                var selectedItems = _initialItems?.Where(i => i.Selected).ToList();
                await _onItemsPicked(this, selectedItems);
            }
        }
        
        private async Task Done()
        {
            if (!NoBackNavigation && NavigateBack.CanExecute())
            {
                await NavigateBack.ExecuteAsync();
            }
            
            if (!MultiSelect && _onItemPicked != null)
            {
                // Same exactly-one rule as Cancel, but applied to the current AllItems, which is
                // never null.
                var selectedItems = AllItems.Count(i => i.Selected) != 1 ? null : AllItems.FirstOrDefault(i => i.Selected);    
                await _onItemPicked(this, selectedItems);
            }
            else if (_onItemsPicked != null)
            {
                var selectedItems = AllItems.Where(i => i.Selected).ToList();
                await _onItemsPicked(this, selectedItems);
            }
        }
        
        private async Task Select(PickerItem item)
        {
            if (MultiSelect)
            {
                // Multi-select toggles the item in place and keeps the screen open.
                item.Selected = !item.Selected;
                RaiseCanExecuteCommands();
                UpdateStatus();
            }
            else
            {
                // Items are compared by reference, so exactly this instance ends up selected. Done
                // then sees a single selection and reports it.
                AllItems.ForEach(i => i.Selected = ReferenceEquals(i, item));
            
                if (DoneCommand.CanExecute())
                {
                    await DoneCommand.ExecuteAsync();
                }
            }
        }
        
        private bool CanSelectVisibleItems()
        {
            // Enabled while any visible item is still unselected.
            return VisibleItems.Any(i => !i.Selected);
        }
        
        private async Task SelectVisibleItems()
        {
            // Only the filtered, visible items change. Items hidden by the search keep their
            // state.
            foreach (var item in VisibleItems)
            {
                item.Selected = true;
            }
            
            RaiseCanExecuteCommands();
            UpdateStatus();
            
            // In single-select mode this finishes at once. Done reports null unless exactly one
            // item in AllItems ends up selected.
            if (!MultiSelect && DoneCommand.CanExecute())
            {
                await DoneCommand.ExecuteAsync();
            }
        }
        
        private bool CanUnselectVisibleItems()
        {
            // Enabled while any visible item is selected.
            return VisibleItems.Any(i => i.Selected);
        }
        
        private async Task UnselectVisibleItems()
        {
            foreach (var item in VisibleItems)
            {
                item.Selected = false;
            }
            
            RaiseCanExecuteCommands();
            UpdateStatus();
            
            // In single-select mode this also finishes immediately. With nothing selected, Done
            // reports null.
            if (!MultiSelect && DoneCommand.CanExecute())
            {
                await DoneCommand.ExecuteAsync();
            }
        }
    }
}
