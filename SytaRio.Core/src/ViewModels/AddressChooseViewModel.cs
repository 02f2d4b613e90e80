/*
 * Drives an address search screen: each change of SearchQuery starts an autocomplete request sent
 * with the current map center, and the reply becomes Results unless a newer query has replaced it.
 * Picking a place closes the screen, publishes SelectPlaceMessage with the from/to flag set
 * through Init, and passes the item to an optional callback given as a parameter.
 */
using ALVETRA.Xamarin.Core.Helpers;

using ALVETRA.Xamarin.Core.Services.Interfaces;
using ALVETRA.Xamarin.Core.Services;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using SytaRio.Core.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using System.Threading.Tasks;
using SytaRio.Core.Services;
using SytaRio.Core.Entities;
using SytaRio.Core.Common;
using MvvmCross;

namespace SytaRio.Core.ViewModels
{
    public class AddressChooseViewModel : BaseViewModel
    {
        /// <summary>
        /// Latest query set through SearchQuery; finished searches compare against it to drop stale
        /// replies.
        /// </summary>
        string _currentSearchQuery;

        private readonly ISytaRioApiService _apiService;
        private readonly ISettingsService<AppSettings> _settingsService;

        public AddressChooseViewModel(ISytaRioApiService apiService, ISettingsService<AppSettings> settingsService)
        {
            _apiService = apiService;
            _settingsService = settingsService;

            SearchCommand = new MvxCommand<string>(OnSearchCommandExecute);

            ClearSearchCommand = new MvxCommand(OnClearSearchCommandExecute);

            // The async handler runs inside the command's lambda, so Execute returns before the
            // selection finishes.
            SelectItemCommand = new MvxCommand<SearchResultItemViewModel>(async (m) => await OnSelectItemCommandExecute(m));
        }

        bool _isFrom;

        public void Init(string fromTo)
        {
            // Only the exact string "from" sets the flag; null or any other value means the other
            // side.
            _isFrom = fromTo == "from";
        }

        public override void Prepare(object parameter)
        {
            base.Prepare(parameter);
            // A non-string parameter arrives as null and so selects the non-"from" side.
            Init(parameter as string);
        }

        ObservableCollection<SearchResultItemViewModel> _results;
        public ObservableCollection<SearchResultItemViewModel> Results
        {
            get { return _results; }
            set
            {
                _results = value;
                // SearchIsEmpty depends on Results, so both are raised on each assignment.
                RaisePropertyChanged(() => SearchIsEmpty);
                RaisePropertyChanged(() => Results);
            }
        }

        SearchResultItemViewModel _selectedItem;

        public SearchResultItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        string _searchQuery;
        public string SearchQuery
        {
            get { return _searchQuery; }
            set
            {
                _searchQuery = value;
                _currentSearchQuery = value;
                RaisePropertyChanged(() => SearchQuery);
                RaisePropertyChanged(() => IconImage);

                // Every assignment starts a search, including the null set when the search is
                // cleared.
                OnSearchCommandExecute(_searchQuery);
            }
        }

        public string IconImage
        {
            get
            {
                return string.IsNullOrWhiteSpace(SearchQuery) ? "ic_action_mic" : "ic_action_clear";
            }
        }

        public bool IsSearchLoading
        {
            // True while a job named "Search" is active, the name OnSearchCommandExecute gives its
            // scope.
            get { return JobsScope.IsJobActive("Search"); }
        }

        /// <summary>
        /// Null Results, before any search or after clearing, reads as not empty; only a finished
        /// search with no matches gives true.
        /// </summary>
        public bool SearchIsEmpty { get { return Results != null && Results.Count == 0; } }

        void OnClearSearchCommandExecute()
        {
            SearchQuery = null;
            Results = null;
        }

        public MvxCommand<string> SearchCommand { get; set; }

        public MvxCommand ClearSearchCommand { get; set; }

        void OnSearchCommandExecute(string query)
        {
            ActionHelper.SafeExecute(async () =>
            {
                var scope = TracedJobsScope.Create();

                // Needs AppStateService to hold a current map view, as its center is read before
                // the request.
                var currentMapView = AppStateService.AppState.CurrentMapView;

                using (new TracedJobsScope(scope, "Search"))
                {
                    // Example: typing "ma" then "mai" starts two requests; if the "ma" reply comes
                    // last, _currentSearchQuery is "mai" and that reply is dropped.
                    var addresses = await _apiService.GetAutocompleteAddress(query, currentMapView.Center.Latitude, currentMapView.Center.Longitude);

                    // Responses for an older query, or from an inactive scope, are discarded.
                    if (!scope.IsActive || _currentSearchQuery != query)
                        return;

                    var res = new List<SearchResultItemViewModel>();
                    // A null response leaves an empty list.
                    if (addresses != null)
                    {
                        var locations = addresses.Addresses.Select(r => new AddressResultItemViewModel(r)).ToList();
                        res.AddRange(locations);
                    }

                    // A new collection replaces Results, so its setter raises the change
                    // notifications.
                    Results = new ObservableCollection<SearchResultItemViewModel>(res);


                }

            });
        }

        /// <summary>
        /// Only items of type Place are acted on, while null and other types are ignored; the
        /// screen is closed before the message is published and the callback awaited.
        /// </summary>
        async Task OnSelectItemCommandExecute(SearchResultItemViewModel item)
        {
            //navigate to place
            if (item == null)
                return;
            if (item.Type == SearchResultItemType.Place)
            {
                await NavigationService.Close(this);

                MessengerService.Publish(new SelectPlaceMessage(this, item, _isFrom));

                // A screen that opened this one with a callback gets the chosen place through it.
                var onCallback = GetParameter<CallbackParameter>()?.OnCallback;
                if (onCallback != null)
                {
                    await onCallback(this, item);
                }

                return;
            }
        }


        public MvxCommand<SearchResultItemViewModel> SelectItemCommand { get; set; }


    }
}
