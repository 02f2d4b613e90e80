/*
 * Wraps one recent stop as a list item whose commands forward to the owning RecentStopsViewModel,
 * which holds the actual remove and show-on-map logic.
 */
using MvvmCross.Commands;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels
{
    public class RecentStopViewModel : BaseViewModel
    {
        public StopDetails StopDetails { get; }
        public MvxCommand<RecentStopViewModel> RemoveStop { get; }
        public MvxCommand<RecentStopViewModel> ShowStopOnMap { get; }

        private readonly RecentStopsViewModel _recentStopsViewModel;

        public RecentStopViewModel(StopDetails stopDetails, RecentStopsViewModel recentStopsViewModel)
        {
            StopDetails = stopDetails;
            _recentStopsViewModel = recentStopsViewModel;

            // The argument i is ignored: execute and can-execute both pass this item to the parent
            // command, and can-execute is asked of the parent each time it is queried.
            RemoveStop = new MvxCommand<RecentStopViewModel>(
                i => _recentStopsViewModel.RemoveStop.Execute(this),
                i => _recentStopsViewModel.RemoveStop.CanExecute(this));
            ShowStopOnMap = new MvxCommand<RecentStopViewModel>(
                i => _recentStopsViewModel.ShowStopOnMap.Execute(this),
                i => _recentStopsViewModel.ShowStopOnMap.CanExecute(this));
        }
    }
}
