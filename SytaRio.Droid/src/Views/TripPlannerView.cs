/*
 * Shows the trip planner in a bottom sheet whose half-expanded and expanded detents follow the
 * view model's IsTripOptions flag. The one-way binding drives the sheet through the IsTripOptions
 * setter, and sheet state changes feed back by clearing trip options or snapping back to half
 * height. A task completion source made in OnViewCreated is completed once the sheet is expanded
 * with trip options, so the trips tip can wait for the sheet before pointing at its close text.
 * Tapping the trip time view offers Now, leave-at or arrive-at; the last two chain date and time
 * pickers whose result goes to the SetTime command.
 */
using Android.Animation;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CheeseBind;
using GetRenreVan.TapTargetViewLib;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class TripPlannerView : BottomSheetBaseFragment<TripPlannerViewModel>
    {
        /// <summary>
        /// Height of the half-expanded detent in density-independent pixels;
        /// GetCustomMediumDetentHeight converts it to pixels.
        /// </summary>
        private const float _mediumDetentHeightDp = 317;

        /// <summary>
        /// Completed when the sheet reaches the expanded state with trip options; the
        /// TripPlannerViewTrips tip awaits it. It is created anew each time the view is created.
        /// </summary>
        private TaskCompletionSource _sheetAnimationCompletionSource;

        [BindView(Resource.Id.bottomSheet)]
        private ConstraintLayout _bottomSheet;

        [BindView(Resource.Id.tripTimeView)]
        private LinearLayout _tripTimeView;

        protected override bool HandleBackPressed => true;

        protected override bool IsMediumDetent => true;

        protected override bool HasLoadingIndicator => true;

        protected override bool LoadingIndicatorHasShadow => true;

        protected override int LayoutResourceId => Resource.Layout.TripPlannerView;

        protected override int DefaultState => BottomSheetBehavior.StateHalfExpanded;

        protected override View BottomSheetView => _bottomSheet;

        public bool IsTripOptions
        {
            get => ViewModel.IsTripOptions;
            // Setting true expands the sheet and false returns it to half height; the getter
            // always reads the view model, so the value set is not stored here.
            set => ChangeSelectedDetent(value ? BottomSheetBehavior.StateExpanded : BottomSheetBehavior.StateHalfExpanded);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _sheetAnimationCompletionSource = new TaskCompletionSource();
            // The loading indicator is given a 1000 ms delay before it shows, so short loads may
            // not show it.
            LoadingIndicator.ShowDelayMilliseconds = 1000;

            AnnounceViewCreatedAccessibility();

            var set = this.CreateBindingSet<TripPlannerView, TripPlannerViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneWay();
            // One-way binding means each change of the view model's flag calls the setter above
            // and moves the sheet to the matching detent.
            set.Bind(this).For(v => v.IsTripOptions).To(vm => vm.IsTripOptions).OneWay();
            set.Bind(LoadingIndicator)
                .For(v => v.Visibility)
                .To(vm => vm.IsLoading)
                .WithConversion("Visibility")
                .OneWay();
            set.Apply();
        }

        protected override int? GetCustomMediumDetentHeight()
        {
            // Converts the dp constant to pixels for the current screen, e.g. at a density of 2.0,
            // 317 dp becomes 634 px; the cast truncates any fraction.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _mediumDetentHeightDp, Context.Resources.DisplayMetrics);
        }

        protected override void OnSheetStateChanged(View bottomSheet, int newState)
        {
            UpdateBindableDataService(newState);

            // Dropping back to half height discards the trip options in the view model.
            if (newState == BottomSheetBehavior.StateHalfExpanded)
            {
                ViewModel.ClearTripOptions();
                return;
            }
            // Expanding the sheet while there are no trip options is undone: setting IsTripOptions
            // to false sends the sheet back to half-expanded.
            if (newState == BottomSheetBehavior.StateExpanded
                && !ViewModel.IsTripOptions)
            {
                IsTripOptions = false;
                return;
            }

            if(newState == BottomSheetBehavior.StateExpanded
                && ViewModel.IsTripOptions)
            {
                // TrySetResult is used because the sheet can be expanded many times while the
                // source can complete only once; later calls are ignored instead of throwing.
                _sheetAnimationCompletionSource.TrySetResult();
                return;
            }

            // Any other state, such as hidden or collapsed, is passed to the shared close
            // handling.
            HandleCloseStates(newState);
        }

        protected override bool TryHandleBack()
        {
            // Back from the expanded trip options clears them and is consumed here; the state
            // change then follows from the view model.
            if (BottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
            {
                ViewModel.ClearTripOptions();
                return true;
            }

            return base.TryHandleBack();
        }

        protected override async Task ShowTip(string tip, View sourceView)
        {
            var tapTargetView = TapTarget.ForView(sourceView, tip);
            tapTargetView.TargetRadius(100);
            await ShowTip(tapTargetView);
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            // Without a view there is nothing to anchor a tip to, so the base handler decides.
            if (View == null)
                return await base.HandleTip(tip);

            switch (tip.TipType)
            {
                case TipType.TripPlannerViewAddress:
                    var timeView = View.FindViewById<ImageView>(Resource.Id.ivEditTime);
                    await ShowTip(tip.Tip, timeView);
                    return TipHandlerResult.Shown;

                // Needs time to show due to BottomSheet extension UI settings effect
                case TipType.TripPlannerViewTrips:
                    // Blocks until the sheet has expanded with trip options; if that never
                    // happens, the tip is never shown and this call does not return.
                    await _sheetAnimationCompletionSource.Task;
                    var resultsCloseView = View.FindViewById<TextView>(Resource.Id.tripDetails_close_text);
                    await ShowTip(tip.Tip, resultsCloseView);
                    return TipHandlerResult.Shown;
            }

            return await base.HandleTip(tip);
        }

        private void AnnounceViewCreatedAccessibility()
        {
            // Posted with a 1000 ms delay so focus moves to the trip time view after the sheet has
            // been laid out, letting screen readers start there.
            new Handler(Looper.MainLooper).PostDelayed(new Action(() =>
            {
                _tripTimeView.RequestFocus();
                _tripTimeView.SendAccessibilityEvent(EventTypes.ViewFocused);
                _tripTimeView.SendAccessibilityEvent(EventTypes.ViewAccessibilityFocused);
            }), 1000);
        }

        private void TryAnnounceForAccessibility(string announcement)
        {
            try
            {
                _bottomSheet.AnnounceForAccessibility(announcement);
            }
            catch(Exception ex)
            {
                // Failures are logged by message only and not rethrown, so a failed announcement
                // never interrupts the picker flow.
                Logger.LogError($"[{nameof(TryAnnounceForAccessibility)}] " + ex.Message);
            }
        }

        [OnClick(Resource.Id.tripTimeView)]
        private void OnTripTimeViewClick(object sender, EventArgs e)
        {
            MainThreadDispatcher.ExecuteOnMainThreadAsync(async () =>
            {
                // Selection indexes follow the option order: 0 is Now, 1 is leave at, 2 is arrive
                // at; any other result does nothing.
                var selection = await ViewModel.DialogService.Select(string.Empty, string.Empty, true,
                    AppStrings.Now, AppStrings.TripTimeTypeLeaveAt, AppStrings.TripTimeTypeArriveAt);
                switch (selection)
                {
                    case 0:
                        if (ViewModel.SetTime.CanExecute())
                        {
                            ViewModel.TripTimeType = TripTimeType.LeaveAt;
                            // Now is sent as a null time with the leave-at type.
                            await ViewModel.SetTime.ExecuteAsync(null);
                        }
                        break;
                    case 1:
                        ViewModel.TripTimeType = TripTimeType.LeaveAt;
                        ShowDateTimePicker();
                        break;
                    case 2:
                        ViewModel.TripTimeType = TripTimeType.ArriveAt;
                        ShowDateTimePicker();
                        break;
                }
            });
        }

        private void ShowDateTimePicker()
        {
            // The fragment may already be detached when this runs, leaving Context null; the same
            // check repeats in the date callback before the time picker opens.
            if (Context == null)
                return;

            TryAnnounceForAccessibility("Date picker for trip planning opened");

            DateTime currentDate = DateTime.Now;
            new DatePickerDialog(Context, (sender, dateSetArgs) =>
            {
                if (Context == null)
                    return;

                DateTime pickedDate = dateSetArgs.Date;

                TryAnnounceForAccessibility("Time picker for trip planning opened");

                new TimePickerDialog(Context,
                                (s, timeArgs) =>
                                {
                                    TimeSpan time = new TimeSpan(timeArgs.HourOfDay, timeArgs.Minute, 0);
                                    // The picked date has no time part, so adding the picked hour
                                    // and minute gives the full departure, e.g. the 5th plus 14:30
                                    // gives the 5th at 14:30.
                                    DateTime departureDateTime = pickedDate.Add(time);
                                    if (ViewModel.SetTime.CanExecute(departureDateTime))
                                        ViewModel.SetTime.Execute(departureDateTime);

                                    TryAnnounceForAccessibility("Departure date and time updated");
                                },
                            currentDate.Hour,
                            currentDate.Minute,
                            false)
                    .Show();
            },
                    currentDate.Year,
                    currentDate.Month - 1,
                    currentDate.Day)
            .Show();
        }

        private void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            TimeSpan time = new TimeSpan(e.HourOfDay, e.Minute, 0);
            TimeSpan departureTime = DateTime.Now.TimeOfDay;

            DateTime departureDate = DateTime.Now.Date;

            // A time earlier than now is taken as tomorrow, e.g. at 18:30 choosing 07:15 gives
            // 07:15 on the next day; an equal time stays today.
            if (departureTime > time)
                departureDate = departureDate.AddDays(1);

            departureDate = departureDate.Add(time);

            if (ViewModel.SetTime.CanExecute(departureDate))
                ViewModel.SetTime.Execute(departureDate);

            TryAnnounceForAccessibility("Departure time updated");
        }
    }
}
