using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.Helpers;
using SytaRio.Core.Messenger;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    /// <summary>
    /// Lists recent stops from settings; picking one closes the list and shows the stop on the map.
    /// </summary>
    public class RecentStopsViewModel : BaseViewModel
    {
        ISettingsService<AppSettings> _settingsService;
        List<StopDetails> _stops = new List<StopDetails>();

        public RecentStopsViewModel(ISettingsService<AppSettings> settingsService)
        {
            ShowStopOnMap = new MvxCommand<StopDetails>(OnShowStopOnMapExecute);
            _settingsService = settingsService;
        }

        public override void Start()
        {
            base.Start();

            LoadStops();
        }

        public List<StopDetails> Stops
        {
            get { return _stops; }
            set { SetProperty(ref _stops, value); }
        }

        /// <summary>
        /// A null or empty list counts as empty.
        /// </summary>
        public bool StopsAreEmpty { get { return _stops == null || _stops.Count == 0; } }

        public MvxCommand<StopDetails> ShowStopOnMap { get; set; }

        void OnShowStopOnMapExecute(StopDetails obj)
        {
            NavigationService.Close(this);
            // Published after closing so the receiver acts once this screen is gone.
            MessengerService.Publish(new ShowStopMessage(this, obj));
        }

        void LoadStops()
        {
            // When the stored list is null, Stops keeps its initial empty list.
            var s = _settingsService.Settings.Recent20Stops;
            if (s != null)
            {
                // Copied so later changes to settings do not alter the displayed list.
                Stops = s.ToList();
                RaisePropertyChanged(() => StopsAreEmpty);
            }
        }
    }
}
