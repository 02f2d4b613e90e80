/*
 * Lists the stops kept in the settings' Recent20Stops collection and lets the user open one on the
 * map, remove one or clear them all. Each change edits that stored list, saves the settings and
 * reloads Stops from it, so the screen follows the saved list.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.Helpers;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public class RecentStopsViewModel : BaseViewModel
    {
        ISettingsService<AppSettings> _settingsService;
        List<RecentStopViewModel> _stops = new List<RecentStopViewModel>();

        public RecentStopsViewModel(ISettingsService<AppSettings> settingsService)
        {
            ShowStopOnMap = new MvxCommand<RecentStopViewModel>(OnShowStopOnMapExecute);
            // RemoveStop can execute only with a non-null stop.
            RemoveStop = new MvxCommand<RecentStopViewModel>(OnRemoveStopExecute, s => s != null);
            ClearRecent = new MvxCommand(OnClearRecentExecute);
            _settingsService = settingsService;
        }

        public string Title => AppStrings.TabsViewRecent;

        public override void Start()
        {
            base.Start();

            LoadStops();
        }

        public List<RecentStopViewModel> Stops
        {
            get { return _stops; }
            set { SetProperty(ref _stops, value); }
        }

        /// <summary>
        /// Computed from _stops, so the Stops setter does not raise it and LoadStops raises it by
        /// hand.
        /// </summary>
        public bool StopsAreEmpty { get { return _stops == null || _stops.Count == 0; } }

        public MvxCommand<RecentStopViewModel> ShowStopOnMap { get; set; }

        public MvxCommand<RecentStopViewModel> RemoveStop { get; set; }

        public MvxCommand ClearRecent { get; set; }

        /// <summary>
        /// Closes this screen, then publishes the stop's details for a subscriber to show it on the
        /// map.
        /// </summary>
        void OnShowStopOnMapExecute(RecentStopViewModel obj)
        {
            NavigationService.Close(this);
            MessengerService.Publish(new ShowStopMessage(this, obj.StopDetails));
        }

        void OnRemoveStopExecute(RecentStopViewModel obj)
        {
            // With no stored list the removal is skipped, but the settings are still saved and
            // reloaded.
            _settingsService.Settings.Recent20Stops?.Remove(obj.StopDetails);
            _settingsService.Save();
            LoadStops();
        }

        void OnClearRecentExecute()
        {
            _settingsService.Settings.Recent20Stops?.Clear();
            _settingsService.Save();
            LoadStops();
        }

        /// <summary>
        /// When the settings hold no list, Stops keeps its current value; each item gets this view
        /// model as its second argument.
        /// </summary>
        void LoadStops()
        {
            var s = _settingsService.Settings.Recent20Stops;
            if (s != null)
            {
                Stops = s.Select(stop => new RecentStopViewModel(stop, this)).ToList();
                RaisePropertyChanged(() => StopsAreEmpty);
            }
        }
    }
}
