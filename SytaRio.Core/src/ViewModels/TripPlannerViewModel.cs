/*
 * Runs the trip planner screen. The user sets an origin and a destination by address search, by a
 * long-pressed map coordinate or by swapping them, and can choose a leave-at or arrive-by time.
 * Each change can start an itinerary search, which asks the API for journeys, sorts them by the
 * user's minimize setting and moves the shared map camera to frame both ends. IsLoading is derived
 * from named job scopes, so every scoped method calls RaiseLoadingChanged once inside its scope
 * and again after leaving it, which keeps command enablement current. The callback received in
 * Initialize fires when the view is destroyed, and it is held back while a trip's detail screen is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Core.Common;
using SytaRio.Core.Helpers;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels.Items;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Maui.Devices;
using MvvmCross;

namespace SytaRio.Core.ViewModels
{
    public class TripPlannerViewModel : BaseViewModel
    {
        private bool _hasAlerts;
        private bool _isTimePickerShown;
        private string _from;
        private string _to;
        private string _alertRouteId;
        private TripTimeType _tripTimeType;
        private DateTime? _tripTime;
        /// <summary>
        /// Holds a long-pressed coordinate while its address is looked up and the user picks a role
        /// for it. SetFrom, SetTo and a cancelled choice clear it.
        /// </summary>
        private Coordinates _undefinedCoordinate;
        private Coordinates _fromCoordinate;
        private Coordinates _toCoordinate;
        private List<JourneyItemViewModel> _tripOptions;
        /// <summary>
        /// Set from the navigation parameter in Initialize and invoked from ViewDestroy. OnShowTrip
        /// nulls it while the trip screen is shown and OnBack restores it.
        /// </summary>
        private Func<MvxViewModel, object, Task> _onCallback;

        /// <summary>
        /// The job names must match the nameof values passed to TracedJobsScope in the two methods,
        /// or loading is never reported.
        /// </summary>
        public bool IsLoading =>
            JobsScope.IsJobActive(nameof(OnFindItinerary)) ||
            JobsScope.IsJobActive(nameof(OnSetFirstCoordinate));
        /// <summary>
        /// A coordinate with exactly zero latitude or zero longitude counts as unset. For example,
        /// (0, 12.5) leaves IsFromSet false.
        /// </summary>
        public bool IsFromSet => FromCoordinate != null && FromCoordinate.Latitude != 0 && FromCoordinate.Longitude != 0;
        public bool IsToSet => ToCoordinate != null && ToCoordinate.Latitude != 0 && ToCoordinate.Longitude != 0;
        public bool IsTripOptions => TripOptions != null && TripOptions.Count > 0;

        public string Title => IsTripOptions ? AppStrings.TripPlannerViewItineraryTitle : AppStrings.TripPlannerViewTitle;
        public string MainActionTitle => AppStrings.Close;
        /// <summary>
        /// Falls back in order: a placeholder while no coordinate is set, then the address text,
        /// then the raw coordinate formatted by GetLabel.
        /// </summary>
        public string FromLabel
        {
            get
            {
                if (!IsFromSet)
                {
                    return AppStrings.TripPlannerViewCurrentLocation;
                }
                else if (!string.IsNullOrEmpty(From))
                {
                    return From;
                }
                else
                {
                    return GetLabel(FromCoordinate);
                }
            }
        }
        /// <summary>
        /// Formats From, not FromLabel, so a coordinate without address text does not use the
        /// GetLabel form here.
        /// </summary>
        public string FromAccessibilityText
        {
            get
            {
                if (!IsFromSet)
                {
                    return AppStrings.TripPlannerViewAccessibilityFromDefaultValue;
                }
                else
                {
                    return string.Format(AppStrings.TripPlannerViewAccessibilityFromFormat, From);
                }
            }
        }
        /// <summary>
        /// While no destination is set, the label shows the tap-and-hold tip, which points the user
        /// to OnSetFirstCoordinate.
        /// </summary>
        public string ToLabel
        {
            get
            {
                if (!IsToSet)
                {
                    return AppStrings.TripPlannerViewTapHoldTip;
                }
                else if (!string.IsNullOrEmpty(To))
                {
                    return To;
                }
                else
                {
                    return GetLabel(ToCoordinate);
                }
            }
        }
        public string ToAccessibilityText
        {
            get
            {
                if (!IsToSet)
                {
                    return AppStrings.TripPlannerViewAccessibilityToDefaultValue;
                }
                else
                {
                    return string.Format(AppStrings.TripPlannerViewAccessibilityToFormat, To);
                }
            }
        }
        public string TripPlannerActionTitle => AppStrings.TripPlannerViewActionTitle;
        public string TripOptionsLabel => AppStrings.TripPlannerViewOptionsLabel;

        public MvxAsyncCommand ShowFromPicker { get; }
        public MvxAsyncCommand ShowToPicker { get; }
        public MvxAsyncCommand SwapAddresses { get; }
        public MvxAsyncCommand FindItinerary { get; }
        public MvxAsyncCommand<DateTime?> SetTime { get; }
        public MvxAsyncCommand<Coordinates> SetFirstCoordinate { get; }
        public MvxAsyncCommand<JourneyItemViewModel> ShowTrip { get; }

        public IBindableDataService DataService { get; } = Mvx.IoCProvider.Resolve<IBindableDataService>();
        private ISytaRioApiService ApiService { get; } = Mvx.IoCProvider.Resolve<ISytaRioApiService>();
        private ISettingsService<AppSettings> SettingsService { get; } = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

        public bool HasAlerts
        {
            get => _hasAlerts;
            set => SetProperty(ref _hasAlerts, value);
        }

        /// <summary>
        /// Changing the text also notifies every derived property that reads it, because bindings
        /// can't see those dependencies on their own.
        /// </summary>
        public string From
        {
            get => _from;
            set
            {
                SetProperty(ref _from, value);
                RaisePropertyChanged(() => FromLabel);
                RaisePropertyChanged(() => FromAccessibilityText);
                RaisePropertyChanged(() => IsFromSet);
            }
        }

        public string To
        {
            get => _to;
            set
            {
                SetProperty(ref _to, value);
                RaisePropertyChanged(() => ToLabel);
                RaisePropertyChanged(() => ToAccessibilityText);
                RaisePropertyChanged(() => IsToSet);
            }
        }

        /// <summary>
        /// HasAlerts is derived here, so it should not be set apart from the route id.
        /// TripViewModel's OnUpdateAlert is what sets the id.
        /// </summary>
        public string AlertRouteId
        {
            get => _alertRouteId;
            set
            {
                SetProperty(ref _alertRouteId, value);
                HasAlerts = !string.IsNullOrEmpty(value);
            }
        }

        public TripTimeType TripTimeType
        {
            get => _tripTimeType;
            set => SetProperty(ref _tripTimeType, value);
        }

        public DateTime? TripTime
        {
            get => _tripTime;
            set => PushProperty(ref _tripTime, value);
        }

        public Coordinates UndefinedCoordinate
        {
            get => _undefinedCoordinate;
            set => SetProperty(ref _undefinedCoordinate, value);
        }

        /// <summary>
        /// The callback refreshes the label and IsFromSet, which depend on the coordinate rather
        /// than on the From text.
        /// </summary>
        public Coordinates FromCoordinate
        {
            get => _fromCoordinate;
            set
            {
                SetProperty(ref _fromCoordinate, value, () =>
                {
                    RaisePropertyChanged(() => FromLabel);
                    RaisePropertyChanged(() => IsFromSet);
                });
            }
        }

        public Coordinates ToCoordinate
        {
            get => _toCoordinate;
            set
            {
                SetProperty(ref _toCoordinate, value, () =>
                {
                    RaisePropertyChanged(() => ToLabel);
                    RaisePropertyChanged(() => IsToSet);
                });
            }
        }

        /// <summary>
        /// RaiseStateChanged refreshes IsTripOptions and Title, because the title switches to the
        /// itinerary heading once options exist.
        /// </summary>
        public List<JourneyItemViewModel> TripOptions
        {
            get => _tripOptions;
            set => SetProperty(ref _tripOptions, value, RaiseStateChanged);
        }

        /// <summary>
        /// Only FindItinerary has a CanExecute predicate. Callers of the other commands don't gate
        /// on loading state.
        /// </summary>
        public TripPlannerViewModel()
        {
            ShowFromPicker = new MvxAsyncCommand(OnShowFromPicker);
            ShowToPicker = new MvxAsyncCommand(OnShowToPicker);
            SwapAddresses = new MvxAsyncCommand(OnSwapAddresses);
            FindItinerary = new MvxAsyncCommand(OnFindItinerary, CanFindItinerary);
            SetTime = new MvxAsyncCommand<DateTime?>(OnSetTripTime);
            SetFirstCoordinate = new MvxAsyncCommand<Coordinates>(OnSetFirstCoordinate);
            ShowTrip = new MvxAsyncCommand<JourneyItemViewModel>(OnShowTrip);
        }

        /// <summary>
        /// The navigation parameter must be a CallbackParameter, and its OnCallback is kept for
        /// ViewDestroy.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            var parameter = GetParameter<CallbackParameter>();
            _onCallback = parameter.OnCallback;
        }

        /// <summary>
        /// Refreshes the title and options state when the view returns, for example after coming
        /// back from the trip screen.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            RaiseStateChanged();
        }

        /// <summary>
        /// The callback runs on the thread pool and is not awaited, with this view model as sender
        /// and a default argument.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (_onCallback is not null)
            {
                Task.Run(async () => await _onCallback(this, default));
            }
        }

        private void RaiseStateChanged()
        {
            RaisePropertyChanged(() => IsTripOptions);
            RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// The flag blocks a second picker while one is open. It resets in OnViewDisappeared, so it
        /// also clears when the picker is dismissed without a pick.
        /// </summary>
        public async Task ShowTripTimePicker()
        {
            if (_isTimePickerShown) return;
            _isTimePickerShown = true;
            await ShowViewModel<TripTimeViewModel>(new TripTimeViewModel.TripTimeParameter
            {
                OnCallback = async (sender, argument) =>
                {
                    // If the sender is not a TripTimeViewModel, the pick falls back to the current
                    // time with LeaveAt.
                    var tripTimeViewModel = sender as TripTimeViewModel;
                    var pickedDateTime = tripTimeViewModel?.TripDateTime ?? DateTime.Now;
                    var tripTimeType = tripTimeViewModel?.TripTimeType ?? TripTimeType.LeaveAt;
                    // The picker is closed before the new time is applied, so any search that
                    // follows starts from this screen.
                    await NavigationService.Close(sender);
                    if (SetTime.CanExecute(pickedDateTime))
                    {
                        // TripTimeType must be assigned before SetTime runs, because
                        // GetTripOptions reads it to build the request times.
                        TripTimeType = tripTimeType;
                        SetTime.Execute(pickedDateTime);
                    }
                },
                OnViewDisappeared = (sender, argument) =>
                {
                    _isTimePickerShown = false;
                    return Task.CompletedTask;
                }
            });
        }

        /// <summary>
        /// Setting null turns IsTripOptions false and brings back the planner title through
        /// RaiseStateChanged.
        /// </summary>
        public void ClearTripOptions()
        {
            TripOptions = null;
        }

        /// <summary>
        /// Clearing UndefinedCoordinate ends any pending long-press choice. RaiseCanExecuteChanged
        /// is needed because CanFindItinerary depends on the new coordinate.
        /// </summary>
        public void SetFrom(Coordinates coordinate, string address)
        {
            UndefinedCoordinate = null;
            From = address;
            FromCoordinate = coordinate;
            FindItinerary.RaiseCanExecuteChanged();
        }

        public void SetTo(Coordinates coordinates, string address)
        {
            UndefinedCoordinate = null;
            To = address;
            ToCoordinate = coordinates;
            FindItinerary.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Prints up to five decimals with trailing zeros dropped, using the current culture's
        /// separator. For example, 45.5 and -73.123456 become "45.5, -73.12346".
        /// </summary>
        private string GetLabel(Coordinates coordinate) => $"{coordinate.Latitude:0.#####}, {coordinate.Longitude:0.#####}";

        /// <summary>
        /// Builds the camera that frames the given points. After the loop, northernMostBound holds
        /// the largest latitude, southernMostBound the smallest, westernMostBound the largest
        /// longitude and easternMostBound the smallest. The center is the midpoint of these bounds.
        /// </summary>
        private MapCameraPosition CalculateBestViewForTrip(double mapWidth, double mapHeight, int buffer, params Coordinates[] coordinates)
        {
            var northernMostBound = -85.0;
            var southernMostBound = 85.0;
            var westernMostBound = -180.0;
            var easternMostBound = 180.0;

            for (int i = 0; i < coordinates.Length; i++)
            {
                if (coordinates[i].Latitude > northernMostBound)
                {
                    northernMostBound = coordinates[i].Latitude;
                }

                if (coordinates[i].Latitude < southernMostBound)
                {
                    southernMostBound = coordinates[i].Latitude;
                }

                if (coordinates[i].Longitude > westernMostBound)
                {
                    westernMostBound = coordinates[i].Longitude;
                }

                if (coordinates[i].Longitude < easternMostBound)
                {
                    easternMostBound = coordinates[i].Longitude;
                }
            }
            // Zoom 14 is the ceiling. When both spans are nonzero, a fit zoom per axis is added
            // and the smallest wins. With width 480 and buffer 10 (460 usable) and a longitude
            // span of 0.1, log2(1.40625 × 460 / 0.1) ≈ 12.66, so zoom ≈ 12.66 if the latitude term
            // is not smaller.
            var possibleZoom = new List<double> { 14.0 };
            // When both points share a latitude or a longitude, a span is zero and the log terms
            // are skipped, which leaves zoom 14.
            if ((westernMostBound - easternMostBound) != 0 && (northernMostBound - southernMostBound) != 0)
            {
                possibleZoom.Add(Math.Log((1.40625 * (mapWidth - 2 * buffer)) / (westernMostBound - easternMostBound)) / Math.Log(2));
                possibleZoom.Add(Math.Log((0.703125 * (mapHeight - 2 * buffer)) / (northernMostBound - southernMostBound)) / Math.Log(2));
            }
            return new MapCameraPosition
            {
                Center = new Coordinates
                {
                    Latitude = (northernMostBound + southernMostBound) / 2,
                    Longitude = (westernMostBound + easternMostBound) / 2
                },
                Zoom = possibleZoom.Min(),
                FollowUserOnMap = false,
                Reason = nameof(TripPlannerViewModel) + "." + nameof(CalculateBestViewForTrip)
            };
        }

        /// <summary>
        /// Only a SearchResultItemViewModel argument updates the origin. Any other argument leaves
        /// the state unchanged. A search starts right away once both ends are set.
        /// </summary>
        private async Task OnShowFromPicker()
        {
            await ShowViewModel<AddressChooseViewModel>(new CallbackParameter
            {
                OnCallback = (sender, argument) =>
                {
                    if (argument is SearchResultItemViewModel searchResultItem)
                    {
                        SetFrom(searchResultItem.Coordinates, searchResultItem.Title);
                        if (IsToSet && IsFromSet)
                        {
                            FindItinerary.Execute();
                        }
                    }
                    return Task.CompletedTask;
                }
            });
        }

        private async Task OnShowToPicker()
        {
            await ShowViewModel<AddressChooseViewModel>(new CallbackParameter
            {
                OnCallback = (sender, argument) =>
                {
                    if (argument is SearchResultItemViewModel searchResultItem)
                    {
                        SetTo(searchResultItem.Coordinates, searchResultItem.Title);
                        if (IsToSet && IsFromSet)
                        {
                            FindItinerary.Execute();
                        }
                    }
                    return Task.CompletedTask;
                }
            });
        }

        /// <summary>
        /// Snapshots both sides first because SetFrom changes the state that SetTo would read. Each
        /// side is copied across only if it was set before the swap.
        /// </summary>
        private async Task OnSwapAddresses()
        {
            var oldIsFromSet = IsFromSet;
            var oldFrom = From;
            var oldFromCoordinate = FromCoordinate;

            var oldIsToSet = IsToSet;
            var oldTo = To;
            var oldToCoordinate = ToCoordinate;

            if (oldIsToSet)
            {
                SetFrom(oldToCoordinate, oldTo);
            }

            if (oldIsFromSet)
            {
                SetTo(oldFromCoordinate, oldFrom);
            }
            // The search runs only when both ends are set and no load is active.
            if (IsFromSet && IsToSet && FindItinerary.CanExecute())
            {
                await FindItinerary.ExecuteAsync();
            }
        }

        /// <summary>
        /// Notifies bindings of IsLoading and re-evaluates both commands, because CanFindItinerary
        /// returns false while any job is active.
        /// </summary>
        private async Task RaiseLoadingChanged()
        {
            await RaisePropertyChanged(() => IsLoading);
            FindItinerary.RaiseCanExecuteChanged();
            SetFirstCoordinate.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// With the user location known, one set end is enough. For example, only To set plus a
        /// location gives true, and OnFindItinerary then fills From from that location.
        /// </summary>
        private bool CanFindItinerary()
        {
            var isUserLocationSet = AppStateService.AppState.UserLocation != null;
            return !IsLoading && (
                (IsFromSet && IsToSet) || (isUserLocationSet && (IsFromSet || IsToSet))
            );
        }

        private async Task OnFindItinerary()
        {
            var shouldShowTip = false;
            // While this scope is open, IsLoading is true and the command is disabled, so repeated
            // taps can't start a second search.
            using (new TracedJobsScope(nameof(OnFindItinerary)))
            {
                await RaiseLoadingChanged();
                // The missing end is filled from the user location before the request. If
                // From is unset it takes that location, otherwise To does. With no known
                // location, GetTripOptions runs with the missing coordinate as it is.
                if (!IsFromSet || !IsToSet)
                {
                    var coordinate = AppStateService.AppState.UserLocation;
                    if (coordinate != null)
                    {
                        if (!IsFromSet)
                        {
                            SetFrom(coordinate, AppStrings.TripPlannerViewCurrentLocation);
                        }
                        else
                        {
                            SetTo(coordinate, AppStrings.TripPlannerViewCurrentLocation);
                        }
                    }
                }
                var tripOptions = await GetTripOptions();
                // An empty list, which includes a null API result, shows the no-trips dialog and
                // keeps the previous TripOptions.
                if (tripOptions is null || tripOptions.Count == 0)
                {
                    await DialogService.Show(AppStrings.TripPlannerViewNoTrips, "Information", "OK");
                }
                else
                {
                    TripOptions = tripOptions;
                    // The camera is fitted to a fixed 480 by 480 area with a 10-unit buffer, not
                    // to the measured map size.
                    DataService.MapCameraPosition = CalculateBestViewForTrip(
                        mapWidth: 480,
                        mapHeight: 480,
                        buffer: 10,
                        new[] { FromCoordinate, ToCoordinate }
                    );
                    // The tip is deferred until after the scope ends and loading is cleared, so it
                    // isn't shown over the loading state.
                    shouldShowTip = true;
                }
            }
            await RaiseLoadingChanged();

            if (shouldShowTip)
            {
                await TipService.ShowTip(TipType.TripPlannerViewTrips);
            }
        }

        private async Task<List<JourneyItemViewModel>> GetTripOptions()
        {
            // LeaveAt sends a start time, defaulting to now, and no end time. ArriveAt sends
            // TripTime as the end time and no start time. Any other type sends neither.
            DateTime? startTime = TripTimeType == TripTimeType.LeaveAt
                ? (TripTime ?? DateTime.Now)
                : null;

            DateTime? endTime = TripTimeType == TripTimeType.ArriveAt
                ? TripTime
                : null;

            // Both coordinates are read inside the request lambda, so both must be non-null when
            // this runs.
            var result = await ApiHelpers.ProcessApiRequest(() =>
            {
                return ApiService.BuildTripStartingAt(
                    FromCoordinate.Latitude,
                    FromCoordinate.Longitude,
                    ToCoordinate.Latitude,
                    ToCoordinate.Longitude,
                    startTime,
                    endTime,
                    true,
                    true
                );
            });
            // A null result yields an empty list rather than null, which OnFindItinerary treats
            // the same way.
            var tripView = new List<JourneyItemViewModel>();
            if (result != null)
            {
                foreach (var journeyItem in result)
                {
                    var journeyItemViewModel = JourneyItemViewModel.GetObject(journeyItem);
                    // Marks the first and last legs so that leg views can tell the ends of a
                    // journey. A journey with no legs is still added.
                    if (journeyItemViewModel.Legs != null && journeyItemViewModel.Legs.Any())
                    {
                        journeyItemViewModel.Legs.First().IsFirst = true;
                        journeyItemViewModel.Legs.Last().IsLast = true;
                    }
                    tripView.Add(journeyItemViewModel);
                }
                tripView = SortTripOptions(tripView);
            }
            return tripView;
        }

        /// <summary>
        /// Sorts by the user's minimize setting, breaking ties by Duration. Any other setting sorts
        /// by Duration alone. OrderBy is stable, so equal entries keep the API order.
        /// </summary>
        private List<JourneyItemViewModel> SortTripOptions(List<JourneyItemViewModel> tripOptions)
        {
            return SettingsService.Settings.TripMinimize switch
            {
                TripMinimizeType.Transfers => tripOptions.OrderBy(i => i.TransferCount).ThenBy(i => i.Duration).ToList(),
                TripMinimizeType.Walking => tripOptions.OrderBy(i => i.WalkDistance).ThenBy(i => i.Duration).ToList(),
                _ => tripOptions.OrderBy(i => i.Duration).ToList(),
            };
        }

        /// <summary>
        /// A new time re-runs the search when enough is set and nothing is loading. Otherwise the
        /// time is only stored for the next search.
        /// </summary>
        private async Task OnSetTripTime(DateTime? value)
        {
            TripTime = value;
            if (FindItinerary.CanExecute())
            {
                await FindItinerary.ExecuteAsync();
            }
        }

        /// <summary>
        /// Handles a long-pressed coordinate. It reverse-geocodes the point, asks whether to use it
        /// as the start or the destination, and then searches if both ends are set.
        /// </summary>
        private async Task OnSetFirstCoordinate(Coordinates coordinate)
        {
            var shouldFindItinerary = false;
            using (new TracedJobsScope(nameof(OnSetFirstCoordinate)))
            {
                await RaiseLoadingChanged();

                // Stored before the address lookup, so the view can show the pending point while
                // the request and the dialog are open.
                UndefinedCoordinate = coordinate;

                var addressName = await ApiHelpers.ProcessApiRequest(() =>
                {
                    return ApiService.GetAddress(coordinate.Latitude, coordinate.Longitude);
                });

                // When no address comes back, no dialog is shown and no search follows.
                if (!string.IsNullOrEmpty(addressName))
                {
                    var selectedItem = await DialogService.Select(
                        string.Format(AppStrings.TripPlannerViewUseLocationAsMessageFormat, addressName),
                        "",
                        true,
                        new[] { AppStrings.TripPlannerViewUseLocationAsStart, AppStrings.TripPlannerViewUseLocationAsDestination }
                    );

                    // A negative selection means the dialog was dismissed. The pending point is
                    // cleared and the screen's close command runs.
                    if (selectedItem < 0)
                    {
                        UndefinedCoordinate = null;

                        if (CloseCommand.CanExecute())
                        {
                            await CloseCommand.ExecuteAsync();
                        }
                        return;
                    }
                    else if (selectedItem == 0)
                    {
                        // Index 0 is the first option, "use as start". Any other non-negative
                        // index sets the destination.
                        SetFrom(coordinate, addressName);
                    }
                    else
                    {
                        SetTo(coordinate, addressName);
                    }

                    // The search starts after this job has ended, so CanExecute sees loading finished.
                    shouldFindItinerary = IsFromSet && IsToSet;
                }
            }
            await RaiseLoadingChanged();
            // CanExecute is checked again here because the user location or the loading state may
            // have changed during the dialog.
            if (shouldFindItinerary && FindItinerary.CanExecute())
            {
                await FindItinerary.ExecuteAsync();
            }
        }

        /// <summary>
        /// Detaches the destroy callback while the trip screen is open, so that leaving this view
        /// for the trip view does not fire it from ViewDestroy.
        /// </summary>
        private async Task OnShowTrip(JourneyItemViewModel journey)
        {
            var savedOnCallback = _onCallback;
            _onCallback = null;
            await ShowViewModel<TripViewModel>(new TripViewModel.Parameter
            {
                From = FromLabel,
                To = ToLabel,
                Journey = journey,
                OnUpdateAlert = (sender, routeId) =>
                {
                    AlertRouteId = routeId;
                },
                OnBack = async (sender, e) =>
                {
                    // Restores the callback on return. On Android this view model is navigated to
                    // again with the same callback.
                    _onCallback = savedOnCallback;
                    if (DeviceInfo.Current.Platform == DevicePlatform.Android)
                    {
                        await NavigationService.Navigate(this, new CallbackParameter
                        {
                            OnCallback = savedOnCallback
                        });
                    }
                },
                OnClose = savedOnCallback
            });
        }
    }
}
