/*
 * Shows a tip in a bottom sheet that stays half-expanded, with a medium detent of 360 dp. Dragging
 * to fully expanded is turned back into half-expanded, other states go to HandleCloseStates, back
 * closes through the view model's close command, and the view model is told when the view is
 * destroyed.
 */
using AndroidX.ConstraintLayout.Widget;

namespace SytaRio.Droid.Views
{
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(TabsViewModel),
        FragmentContentId = Resource.Id.tips_content,
        EnterAnimation = Resource.Animation.fade_modal_in,
        ExitAnimation = Resource.Animation.fade_modal_out
        )]
    public class TipView : BottomSheetBaseFragment<TipViewModel>
    {
        private const float _mediumDetentHeightDp = 360f;

        [BindView(Resource.Id.bottom_sheet)]
        private ConstraintLayout _bottomSheet;

        protected override bool HandleBackPressed => true;

        protected override bool IsMediumDetent => true;

        protected override int LayoutResourceId => Resource.Layout.view_tip;

        protected override int DefaultState => BottomSheetBehavior.StateHalfExpanded;

        protected override View BottomSheetView => _bottomSheet;

        DisplayMetrics DisplayMetrics => Application.Context.Resources.DisplayMetrics;

        protected override int? GetCustomMediumDetentHeight()
        {
            // Example: at density 2.0, 360 dp becomes 720 px.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _mediumDetentHeightDp, DisplayMetrics);
        }

        protected override void OnSheetStateChanged(View bottomSheet, int newState)
        {
            // The base OnSheetStateChanged is not called; a full expansion is reverted to the
            // half-expanded detent.
            if (newState == BottomSheetBehavior.StateExpanded)
            {
                ChangeSelectedDetent(BottomSheetBehavior.StateHalfExpanded);
            }
            else
            {
                HandleCloseStates(newState);
            }
        }

        protected override bool TryHandleBack()
        {
            if (ViewModel.CloseCommand.CanExecute())
            {
                ViewModel.CloseCommand.Execute();

                return true;
            }

            return false;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Runs after the base teardown, so the view model hears of the disappearance once the
            // view is gone.
            ViewModel.ViewDidDisappear();
        }
    }
}
