/*
 * Shows a list of directions in a bottom sheet that opens half-expanded, at a medium detent 220 dp
 * tall. Once the view exists, it resets the content height, adds dividers to the list and binds
 * Title once. The base fragment calls the overrides: GetCustomMediumDetentHeight sizes the detent,
 * TryHandleBack handles the back press, and OnSheetSlide resizes the content as the sheet is
 * dragged.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using Google.Android.Material.BottomSheet;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class DirectionPickerView : BottomSheetBaseFragment<DirectionPickerViewModel>
    {
        private const float _mediumDetentHeightDp = 220; // height of the sheet when on medium detent

        [BindView(Resource.Id.bottomSheet)]
        private ConstraintLayout _bottomSheet;

        [BindView(Resource.Id.directionList)]
        private MvxRecyclerView _directionList;

        protected override bool HandleBackPressed => true;

        protected override bool IsMediumDetent => true;

        protected override int LayoutResourceId => Resource.Layout.directionPickerView;

        protected override int DefaultState => BottomSheetBehavior.StateHalfExpanded;

        protected override View BottomSheetView => _bottomSheet;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            UpdateContentHeight(null);
            _directionList.AddItemDecoration(new SimpleDividerItemDecoration(Activity, 0));

            var bindingSet = this.CreateBindingSet<DirectionPickerView, DirectionPickerViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
            bindingSet.Apply();
        }

        protected override int? GetCustomMediumDetentHeight()
        {
            // Converts dp to pixels using screen density, e.g. density 2.0 gives 440 px; the cast
            // drops any fraction.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _mediumDetentHeightDp, Context.Resources.DisplayMetrics);
        }

        protected override bool TryHandleBack()
        {
            // Returns true only when CloseCommand actually ran.
            if (ViewModel.CloseCommand.CanExecute())
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return false;
        }

        protected override void OnSheetSlide(View view, float expandedRatio)
        {
            // Content height follows the sheet, e.g. 1000 px max at ratio 0.4555 gives 455.5,
            // rounded up to 456.
            var height = (int)Math.Ceiling(_maxHeightPixels * expandedRatio);
            UpdateContentHeight(height);
        }
    }
}
