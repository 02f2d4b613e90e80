/*
 * Covers two flows of the trip request. In the first, a long press shows a marker, looks up the
 * point's address and asks whether the point is the start or the destination; once both ends are
 * set, it runs the search. The search calls BuildTripStartingAt through ApiHelpers inside a job
 * scope, replaces Journeys, and then either shows a no-trips message or publishes a camera move.
 * Markers and the camera are driven only by messenger messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using static SytaRio.Core.Common.Constants;

namespace SytaRio.Core.ViewModels.Items
{
    /// <summary>
    /// The long-press choice of an end and the trip search.
    /// </summary>
    public partial class TripRequestItemViewModel
    {
        /// <summary>
        /// Marks the pressed point, looks up its address and asks whether it is the start or the
        /// destination; dismissing the question clears the marker and changes nothing.
        /// </summary>
        private async Task OnChooseFromToExecute(Coordinates coordinates)
        {
            // Published before the address lookup, so the marker stays on the map while the
            // address loads and while the question is open.
            _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = coordinates, MarkerType = MarkerType.Generic });

            var addressName = await ApiHelpers.ProcessApiRequest(() => _apiService.GetAddress(coordinates.Latitude, coordinates.Longitude));
            // Without an address, the coordinates are shown with at most five decimals in the
            // current culture, e.g. 38.123456, -77.0365 gives "38.12346, -77.0365".
            var label = !string.IsNullOrEmpty(addressName) ? addressName : string.Format("{0:0.#####}, {1:0.#####}", coordinates.Latitude, coordinates.Longitude);

            // The index picks the option: 0 means start, 1 means destination, and a negative value
            // means the question was dismissed.
            var selectedItem = await _dialogService.Select(
                string.Format(AppStrings.TripPlannerViewUseLocationAsMessageFormat, label),
                "",
                true,
                AppStrings.TripPlannerViewUseLocationAsStart, AppStrings.TripPlannerViewUseLocationAsDestination);
            // FromToChosen receives true for either choice and false for a dismissal, and it is
            // raised before the request changes.
            FromToChosen?.Invoke(selectedItem >= 0);

            if (selectedItem < 0)
            {
                // Null coordinates remove the marker placed above.
                _messengerService.Publish(new ShowMarkerOnMapMessage(this) { Coordinates = null, MarkerType = MarkerType.Generic });
                return;
            }

            // The raw addressName, which may be null or empty, is stored rather than the
            // coordinate label.
            if (selectedItem == 0)
                SetFromTripRequest(coordinates, addressName);
            else
                SetToTripRequest(coordinates, addressName);

            // With only one end set, nothing is searched; the search waits for the other end.
            if (IsToDefined && IsFromDefined)
                FindItineraryCommand.Execute();
        }

        /// <summary>
        /// An end that is not defined is the user location. The journeys found replace the list
        /// and the camera moves to show both ends.
        /// </summary>
        private async Task OnFindItineraryCommandExecute()
        {
            var userLocation = AppStateService.AppState.UserLocation;
            // When neither end is defined, both from and to are the user location.
            var from = IsFromDefined ? new Coordinates { Latitude = Latitude1, Longitude = Longitude1 } : userLocation;
            var to = IsToDefined ? new Coordinates { Latitude = Latitude2, Longitude = Longitude2 } : userLocation;

            List<JourneyItemViewModel> journeys;
            using (new JobsScope(Jobs.FindTripKey))
            {
                // These are raised inside the scope and again after it is disposed, so bindings
                // re-read the loading state and CanExecute once the job has started and once it
                // has stopped.
                RaisePropertyChanged(() => IsTripLoading);
                FindItineraryCommand.RaiseCanExecuteChanged();

                var result = await ApiHelpers.ProcessApiRequest(() => _apiService.BuildTripStartingAt(
                    from.Latitude, from.Longitude, to.Latitude, to.Longitude,
                    StartTime ?? DateTime.Now, EndTime == default ? null : EndTime, IsMetroOptionEnabled, IsBusOptionEnabled), true);
                // A null result becomes an empty list, which then takes the no-trips path below.
                journeys = result?.Select(JourneyItemViewModel.GetObject).ToList() ?? new List<JourneyItemViewModel>();
            }
            RaisePropertyChanged(() => IsTripLoading);
            FindItineraryCommand.RaiseCanExecuteChanged();

            // The old list is always cleared, so previous results do not survive a search that
            // finds nothing.
            Journeys.Clear();
            Journeys.AddRange(journeys);
            TripResultsVisible = journeys.Count > 0;

            if (journeys.Count == 0)
            {
                await _dialogService.Show(AppStrings.TripPlannerViewNoTrips);
                return;
            }

            // The camera frames only the two ends, not the legs' paths.
            _messengerService.Publish(CalculateBestViewForTrip(new[] { from, to }, 480, 480, 10));
        }
    }
}
