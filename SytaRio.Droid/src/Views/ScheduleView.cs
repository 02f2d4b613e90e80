/*
 * Shows a schedule on a horizontally scrolling canvas next to a separate stops canvas. Both
 * canvases are bound one-way to the view model's Schedule and RowSelectedCommand. The scroll
 * position decides whether the stops canvas is shown, and the view model's UpdateLayout event
 * makes both canvases remeasure. The schedule canvas's first Drew event starts a one-time scroll
 * animation, and OnDestroy detaches the UpdateLayout handler that OnCreate attaches.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using SytaRio.Core.ViewModels;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SytaRio.Droid.Views
{
    public class ScheduleView : BaseActivity<ScheduleViewModel>
    {
        /// <summary>
        /// Set on the first Drew event, so the scroll animation runs once per activity instance
        /// however often the canvas redraws.
        /// </summary>
        private bool _animated;
        private Toolbar _toolbar;
        private HorizontalScrollView _horizontalScrollView;
        private ScheduleCanvasView _scheduleCanvas;
        private StopsCanvasView _stopsCanvas;

        protected override bool HasLoadingIndicator => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.scheduleView);

            SetToolbar();

            _horizontalScrollView = FindViewById<HorizontalScrollView>(Resource.Id.horizontalScrollView);
            _horizontalScrollView.ScrollChange += OnScrollChange;

            _scheduleCanvas = FindViewById<ScheduleCanvasView>(Resource.Id.scheduleCanvas);
            _scheduleCanvas.Drew += OnDrew;

            _stopsCanvas = FindViewById<StopsCanvasView>(Resource.Id.stopsCanvas);

            // Through this handler the view model keeps a reference to the activity until
            // OnDestroy removes it.
            ViewModel.UpdateLayout += OnUpdateLayout;

            MvxFluentBindingDescriptionSet<ScheduleView, ScheduleViewModel> set = this.CreateBindingSet<ScheduleView, ScheduleViewModel>();

            _ = set.Bind(_scheduleCanvas).For(v => v.Schedule).To(vm => vm.Schedule).OneWay();
            _ = set.Bind(_scheduleCanvas).For(v => v.RowSelectedCommand).To(vm => vm.RowSelectedCommand).OneWay();

            _ = set.Bind(_stopsCanvas).For(v => v.Schedule).To(vm => vm.Schedule).OneWay();
            _ = set.Bind(_stopsCanvas).For(v => v.RowSelectedCommand).To(vm => vm.RowSelectedCommand).OneWay();

            // The "Visibility" converter turns IsLoading into the indicator's visibility. None of
            // these bindings take effect until set.Apply() runs.
            _ = set.Bind(LoadingIndicator).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion("Visibility").OneWay();

            set.Apply();
        }

        protected override void OnDestroy()
        {
            ViewModel.UpdateLayout -= OnUpdateLayout;

            base.OnDestroy();
        }

        private void SetToolbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);

            AndroidX.AppCompat.App.ActionBar actionBar = SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
        }

        private void OnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            // The stops canvas stays hidden while the scroll offset is below the threshold. With a
            // 30 px marker column, a 250 px first cell and a 242 px stops cell, the threshold is
            // 38: ScrollX 20 hides it and ScrollX 40 shows it.
            int threshold = _scheduleCanvas.MarkerColumnWidth + _scheduleCanvas.FirstCellWidth - _stopsCanvas.CellWidth;

            _stopsCanvas.Visibility = e.ScrollX < threshold ? ViewStates.Gone : ViewStates.Visible;
        }

        private void OnDrew()
        {
            if (!_animated)
            {
                _animated = true;
                AnimateScroll();
            }
        }

        private void OnUpdateLayout()
        {
            _stopsCanvas.RequestLayout();
            _scheduleCanvas.RequestLayout();
        }

        private void AnimateScroll()
        {
            int animationOffsetDp = 500;
            int animationScrollXOffsetDp = 75;

            float scale = Resources.DisplayMetrics.Density;
            // Converts 75 dp to pixels, rounding to the nearest: at density 2.625, 75 * 2.625 +
            // 0.5 = 197.375, so delta is 197 px.
            int delta = (int) (animationScrollXOffsetDp * scale + 0.5f);

            int currentX = _horizontalScrollView.ScrollX;
            // Jumps right by delta first, and the animator below brings the view back to currentX.
            _horizontalScrollView.ScrollTo(currentX + delta, _horizontalScrollView.ScrollY);

            Android.Animation.ObjectAnimator animation = Android.Animation.ObjectAnimator.OfInt(_horizontalScrollView, "scrollX", currentX);
            // The same 500 is used as the start delay and the duration in milliseconds. The view
            // waits half a second at the offset, then eases back over half a second.
            animation.StartDelay = animationOffsetDp;
            _ = animation.SetDuration(animationOffsetDp);
            animation.SetInterpolator(new Android.Views.Animations.AccelerateDecelerateInterpolator());
            animation.Start();
        }
    }
}
