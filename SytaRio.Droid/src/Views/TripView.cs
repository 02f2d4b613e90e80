/*
 * Shows a trip in a bottom sheet, keeps the content height following the sheet as it slides, and
 * ties closing the sheet or pressing back to cancelling trip tracking through the view model.
 * Hiding or collapsing the sheet closes the view only if cancellation returns true and the close
 * command can run; otherwise the sheet goes back to half height. Tips point at the step list or
 * the track-journey button.
 */
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using AndroidX.ConstraintLayout.Widget;
using GetRenreVan.TapTargetViewLib;

namespace SytaRio.Droid.Views
{
    public class TripView : BottomSheetBaseFragment<TripViewModel>
    {
        /// <summary>
        /// Half-expanded detent height in dp, converted to pixels in GetCustomMediumDetentHeight,
        /// e.g. 800 px at a density of 2.0.
        /// </summary>
        private const float _mediumDetentHeightDp = 400;

        [BindView(Resource.Id.bottomSheet)]
        private ConstraintLayout _bottomSheet;

        [BindView(Resource.Id.trip_step_list)]
        private MvxListView _tripStepsListView;

        protected override bool HandleBackPressed => true;

        protected override bool IsMediumDetent => true;

        protected override int LayoutResourceId => Resource.Layout.TripView;

        protected override int DefaultState => BottomSheetBehavior.StateHalfExpanded;

        protected override View BottomSheetView => _bottomSheet;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            UpdateContentHeight();
            AnnounceViewCreatedAccessibility();

            var set = this.CreateBindingSet<TripView, TripViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneWay();
            set.Apply();
        }

        protected override int? GetCustomMediumDetentHeight()
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _mediumDetentHeightDp, Context.Resources.DisplayMetrics);
        }

        protected override void OnSheetStateChanged(View bottomSheet, int newState)
        {
            UpdateBindableDataService(newState);

            // If cancelling returns false, or closing cannot run, the sheet is moved back to half
            // height instead of staying hidden or collapsed.
            if (newState == BottomSheetBehavior.StateHidden || newState == BottomSheetBehavior.StateCollapsed)
                MainThreadDispatcher.ExecuteOnMainThreadAsync(async () =>
                {
                    var result = await ViewModel.CancelTripTracking();
                    if (result && ViewModel.CloseCommand.CanExecute())
                        await ViewModel.CloseCommand.ExecuteAsync();
                    else
                        ChangeSelectedDetent(BottomSheetBehavior.StateHalfExpanded);
                });
        }

        protected override bool TryHandleBack()
        {
            // The view model's answer is async, so back is always reported as handled; navigation
            // happens later and only if cancelling returns true.
            MainThreadDispatcher.ExecuteOnMainThreadAsync(async () =>
            {
                var result = await ViewModel.CancelTripTracking();
                if (result && ViewModel.NavigateBack.CanExecute())
                    await ViewModel.NavigateBack.ExecuteAsync();
            });

            return true;
        }

        protected override void OnSheetSlide(View view, float expandedRatio)
        {
            // Rounds up so the content never ends a pixel short, e.g. a 1000 px maximum at a ratio
            // of 0.4505 gives 451 px.
            var newHeight = (int)Math.Ceiling(_maxHeightPixels * expandedRatio);
            UpdateContentHeight(newHeight);
        }

        protected override async Task ShowTip(string tip, View sourceView)
        {
            var tapTargetView = TapTarget.ForView(sourceView, tip);
            tapTargetView.TargetRadius(110);
            await ShowTip(tapTargetView);
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            if (View == null)
                return await base.HandleTip(tip);

            switch (tip.TipType)
            {
                case TipType.TripViewDetails:
                    var legList = View.FindViewById<MvxListView>(Resource.Id.trip_step_list);
                    await ShowTip(tip.Tip, legList);
                    return TipHandlerResult.Shown;
                case TipType.TripViewTrackJourney:
                    var toggleTripShowButton = View.FindViewById<Button>(Resource.Id.toggle_trip_show_button);
                    await ShowTip(tip.Tip, toggleTripShowButton);
                    return TipHandlerResult.Shown;
            }

            return await base.HandleTip(tip);
        }

        private void AnnounceViewCreatedAccessibility()
        {
            // After 500 ms the step list gets accessibility focus, so screen readers start on the
            // trip steps.
            new Handler(Looper.MainLooper).PostDelayed(new Action(() =>
            {
                _tripStepsListView.SendAccessibilityEvent(EventTypes.ViewAccessibilityFocused);
            }), 500);
        }
    }
}
