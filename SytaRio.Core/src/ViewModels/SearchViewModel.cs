/*
 * Drives the search screen: each query, whether typed, passed as the navigation parameter or sent
 * through SearchCommand, is searched with the centre of the current map view, and the routes,
 * stops and places returned become Results. While the query is blank, DisplayedItems shows the
 * recent stops kept in settings instead, and these can be removed one by one or cleared, each
 * change saved and reloaded. Picking a result closes the screen and publishes a SearchRouteMessage
 * with the chosen action; routes always go to the map, other kinds first ask the user what to do.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Linq;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;
using System.Threading.Tasks;
using MvvmCross;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels
{
	public class SearchViewModel : BaseViewModel, ISearchRecentsHost
	{
		/// <summary>
		/// The query of the latest search started; a response for any other query has been
		/// overtaken and is dropped. It also decides IsShowingRecents.
		/// </summary>
		private string _currentSearchQuery;

		private readonly ISytaRioApiService _apiService;
		private readonly ISettingsService<AppSettings> _settingsService;

		private ObservableCollection<SearchResultItemViewModel> _results;
		private ObservableCollection<SearchResultItemViewModel> _recents;
		private SearchResultItemViewModel _selectedItem;
		private string _searchQuery;

		public SearchViewModel(ISytaRioApiService apiService, ISettingsService<AppSettings> settingsService)
		{
			_apiService = apiService;
			_settingsService = settingsService;

			SearchCommand = new MvxCommand<string>(OnSearchCommandExecute);
			ClearSearchCommand = new MvxCommand(OnClearSearchCommandExecute);
			SelectItemCommand = new MvxCommand<SearchResultItemViewModel>(async (m) => await OnSelectItemCommandExecute(m));
			// Removal is offered only for stop results wrapping a StopDetails, since only those
			// can be in the saved recents list.
			RemoveRecentCommand = new MvxCommand<SearchResultItemViewModel>(OnRemoveRecentCommandExecute, i => i is StopResultItemViewModel { Item: StopDetails });
			ClearRecentsCommand = new MvxCommand(OnClearRecentsCommandExecute);

			LoadRecents();
		}

		public ObservableCollection<SearchResultItemViewModel> Results
		{
			get { return _results; }
			set
			{
				_results = value;

				// SearchIsEmpty, IsShowingRecents and DisplayedItems all derive from the results,
				// so each is raised too; setting null makes SearchIsEmpty false.
				RaisePropertyChanged(() => SearchIsEmpty);
				RaisePropertyChanged(() => Results);
				RaisePropertyChanged(() => IsShowingRecents);
				RaisePropertyChanged(() => DisplayedItems);
			}
		}

		/// <summary>
		/// Without a query the recent stops are listed in place of results.
		/// </summary>
		public bool IsShowingRecents => string.IsNullOrWhiteSpace(_currentSearchQuery);

		public ObservableCollection<SearchResultItemViewModel> DisplayedItems => IsShowingRecents ? _recents : Results;

		public SearchResultItemViewModel SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				RaisePropertyChanged(() => SelectedItem);
			}
		}

		public string SearchQuery
		{
			get { return _searchQuery; }
			set
			{
				// Every assignment, null included, starts a search at once, so each change issues
				// its own request and only the newest answer is kept.
				_searchQuery = value;
				_currentSearchQuery = value;

				RaisePropertyChanged(() => SearchQuery);
				RaisePropertyChanged(() => IconImage);

				OnSearchCommandExecute(_searchQuery);
			}
		}

		public string IconImage
		{
			get { return string.IsNullOrWhiteSpace(SearchQuery) ? "ic_action_mic" : "ic_action_clear"; }
		}

		public bool IsSearchLoading
		{
			get { return JobsScope.IsJobActive("Search"); }
		}

		public bool SearchIsEmpty
		{
			// Null means no search has finished, which differs from a search with no hits.
			get { return Results != null && Results.Count == 0; }
		}

		#region Commands
		public MvxCommand<string> SearchCommand { get; set; }
		public MvxCommand ClearSearchCommand { get; set; }
		public MvxCommand<SearchResultItemViewModel> SelectItemCommand { get; set; }
		public MvxCommand<SearchResultItemViewModel> RemoveRecentCommand { get; }
		public MvxCommand ClearRecentsCommand { get; }
		#endregion

		public void Init(string query)
		{
			SearchQuery = query;
		}

		public override void Prepare(object parameter)
		{
			base.Prepare(parameter);
			// A string parameter becomes the initial query; any other type gives null, which
			// leaves the recents showing.
			Init(parameter as string);
		}

		private void OnClearSearchCommandExecute()
		{
			SearchQuery = null;
			Results = null;
		}

		private void OnSearchCommandExecute(string query)
		{
			// Recorded before the async work starts, so a later call replaces it before this
			// call's response comes back.
			_currentSearchQuery = query;
			ActionHelper.SafeExecute(async () =>
			{
				var currentMapView = AppStateService.AppState.CurrentMapView;

				using (var js = new TracedJobsScope("Search"))
				{
					var result = await js.Execute(() => _apiService.GetSearch(currentMapView.Center.Latitude, currentMapView.Center.Longitude, query));

					// Example: "ma" is sent, then "mai"; if the "ma" response arrives later,
					// _currentSearchQuery is "mai", so it returns here and the older hits never
					// replace the newer ones.
					if (query != _currentSearchQuery)
						return;

					// A new collection is set first and then filled with routes, then stops, then
					// places; a null result or null group leaves it short or empty.
					Results = new ObservableCollection<SearchResultItemViewModel>();

					if (result != null)
					{
						if (result.Routes != null)
							foreach (var vm in result.Routes.Select(r => new RouteResultItemViewModel(r)))
								Results.Add(vm);

						if (result.Stops != null)
							foreach (var vm in result.Stops.Select(r => new StopResultItemViewModel(r)))
								Results.Add(vm);

						if (result.Places != null)
							foreach (var vm in result.Places.Select(r => new PlaceResultItemViewModel(r)))
								Results.Add(vm);
					}

					// Raised again because the setter ran while the collection was still empty,
					// when SearchIsEmpty was true.
					RaisePropertyChanged(() => SearchIsEmpty);
				}
			});
		}

		/// <summary>
		/// The recents are the recent stops the settings keep, newest first.
		/// </summary>
		private void LoadRecents()
		{
			// A missing list reads as empty, so _recents is never null.
			var stops = _settingsService.Settings.Recent20Stops ?? new System.Collections.Generic.List<StopDetails>();
			_recents = new ObservableCollection<SearchResultItemViewModel>(stops.Select(s => new StopResultItemViewModel(s)));
			RaisePropertyChanged(() => DisplayedItems);
		}

		private void OnRemoveRecentCommandExecute(SearchResultItemViewModel item)
		{
			// The casts rely on RemoveRecentCommand's can-execute rule, which admits only stop
			// results holding StopDetails.
			_settingsService.Settings.Recent20Stops?.Remove((StopDetails)((StopResultItemViewModel)item).Item);
			_settingsService.Save();
			LoadRecents();
		}

		private void OnClearRecentsCommandExecute()
		{
			_settingsService.Settings.Recent20Stops?.Clear();
			_settingsService.Save();
			LoadRecents();
		}

		private async Task OnSelectItemCommandExecute(SearchResultItemViewModel item)
		{
			if (item == null) return;

			if (item.Type == SearchResultItemType.Route)
			{
				await NavigationService.Close(this);
				MessengerService.Publish(new SearchRouteMessage(this, item, ActionType.ShowOnMap));
				return;
			}

			// The button index is cast straight to ActionType below, so these buttons must stay in
			// the order of that enum's values.
			var selectedIndex = await Mvx.IoCProvider.Resolve<IDialogService>().Select(
				message: "What do you want to do?",
				title: string.Format("{0} selected", item.Type),
				isCancel: false,
				buttons: new[] {"See arrivals", "Show on map", "Use as 'to' point", "Use as 'from' point"});

			// A negative index means no button was chosen, and the screen stays open.
			if (selectedIndex > -1)
			{
				ActionType action = (ActionType) selectedIndex;
				await NavigationService.Close(this);
				MessengerService.Publish(new SearchRouteMessage(this, item, action));
			}
		}
	}
}
