using MvvmCross.Commands;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// The "more" page reached from Home's tab bar: rider resources and contacts, and the badge with
    /// the number of nearby route directions Home passes in.
    /// </summary>
    public class AdditionalViewModel : BaseViewModel
    {
        public AdditionalViewModel()
        {
            OpenRecentStopsPageCommand = new MvxCommand(() => ShowViewModel<RecentStopsViewModel>());
            OpenNearbyArrivalsPageCommand = new MvxCommand(() =>
            {
                // As from Home: arrivals near the user, for no particular stop.
                AppStateService.AppState.SelectedStop = null;
                ShowViewModel<NextTransportViewModel>();
            });
        }

        /// <summary>
        /// Null when Home had no routes loaded.
        /// </summary>
        public string RoutesCount { get; private set; }

        public MvxCommand OpenRecentStopsPageCommand { get; }

        public MvxCommand OpenNearbyArrivalsPageCommand { get; }

        public override void Prepare(object parameter)
        {
            base.Prepare(parameter);
            RoutesCount = parameter as string;
        }
    }
}
