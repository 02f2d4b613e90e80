/*
 * Shows a stop's schedule in a bottom sheet that opens half-expanded, loads the schedule only
 * after the fragment's enter animation ends, and then bounces the sheet. OnCreateAnimation
 * attaches OnAnimationEnd, which runs LoadStopScheduleCommand; the view model's StopScheduleLoaded
 * event then starts AnimateStopScheduleLoaded, whose last step completes the TaskCompletionSource
 * that HandleTip awaits before showing the arrivals tip. The legend's bottom margin is shared
 * state: it sits at the navigation-bar height while half-expanded and is interpolated back to its
 * laid-out margin as the sheet is dragged toward fully expanded.
 */
namespace SytaRio.Droid.Views
{
    public class StopView : BottomSheetBaseFragment<StopViewModel>
    {
        /// <summary>
        /// Medium detent height in density-independent pixels, converted to pixels in
        /// GetCustomMediumDetentHeight.
        /// </summary>
        private const float _mediumDetentHeightDp = 282f;

        /// <summary>
        /// Completed only at the end of the bounce; because AnimateStopScheduleLoaded returns early
        /// unless the sheet is half-expanded, this source stays incomplete when the schedule loads
        /// in any other state.
        /// </summary>
        private TaskCompletionSource _scheduleAnimationCompletionSource;

        [BindView(Resource.Id.bottom_sheet)]
        private LinearLayout _bottomSheet;

        [BindView(Resource.Id.schedule)]
        private MvxListView _scheduleListView;

        [BindView(Resource.Id.legend_container)]
        private LinearLayout _legendContainer;

        [BindView(Resource.Id.schedule_container)]
        private LinearLayout _scheduleContainer;

        /// <summary>
        /// The legend's bottom margin as inflated from the layout, kept as the fully expanded
        /// target; it stays 0 if the legend has no margin parameters.
        /// </summary>
        int _legendOriginalBottomMargin;

        protected override bool HandleBackPressed => true;

        protected override bool IsMediumDetent => true;

        protected override bool HasBarcodeButton => true;

        protected override int LayoutResourceId => Resource.Layout.view_stop;

        protected override int DefaultState => BottomSheetBehavior.StateHalfExpanded;

        protected override View BottomSheetView => _bottomSheet;

        DisplayMetrics DisplayMetrics => Android.App.Application.Context.Resources.DisplayMetrics;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The sheet's bottom padding is removed; the navigation-bar inset is applied instead
            // to the schedule container padding and the list's bottom margin below.
            BottomSheetView.SetPadding(
                BottomSheetView.PaddingLeft,
                BottomSheetView.PaddingTop,
                BottomSheetView.PaddingRight,
                0);

            // Must be read before UpdateLegendSpacing overwrites the margin, otherwise the
            // expanded target would become the navigation-bar height.
            if (_legendContainer?.LayoutParameters is ViewGroup.MarginLayoutParams legendParams)
            {
                _legendOriginalBottomMargin = legendParams.BottomMargin;
            }

            UpdateLegendSpacing(_navBarHeight);

            _scheduleContainer.SetPadding(
                _scheduleContainer.PaddingLeft,
                _scheduleContainer.PaddingTop,
                _scheduleContainer.PaddingRight,
                _navBarHeight);

            // Reassigning LayoutParameters makes the list apply the changed margin.
            if (_scheduleListView.LayoutParameters is ViewGroup.MarginLayoutParams scheduleParams)
            {
                scheduleParams.BottomMargin = _navBarHeight;
                _scheduleListView.LayoutParameters = scheduleParams;
            }
            
            // A new source per created view, so a recreated view waits for its own bounce rather
            // than an earlier one.
            _scheduleAnimationCompletionSource = new TaskCompletionSource();

            _scheduleListView.Adapter = new FirstLastItemAdapter(Context, BindingContext)
            {
                ItemTemplateId = Resource.Layout.stop_schedule_item,
                LastItemTemplateId = Resource.Layout.stop_schedule_last_item,
            };

            // Stops the parent from intercepting touches so drags scroll the list instead of
            // moving the sheet; Handled = false keeps the list's own touch handling running.
            _scheduleListView.Touch += (s, e) =>
            {
                _scheduleListView.Parent?.RequestDisallowInterceptTouchEvent(true);
                e.Handled = false;
            };

            ViewModel.StopScheduleLoaded += AnimateStopScheduleLoaded;

            var titleView = view.FindViewById<TextView>(Resource.Id.screen_title);
            if (titleView != null)
            {
                // OR-ing the flag adds underlining while keeping the existing paint flags.
                titleView.PaintFlags |= PaintFlags.UnderlineText;
            }
        }

        public override global::Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim)
        {
            var animation = AnimationUtils.LoadAnimation(CurrentActivity, nextAnim);

            // Hooking the end of the transition delays the schedule load until the fragment has
            // finished entering.
            animation.AnimationEnd += OnAnimationEnd;
            
            return animation;
        }

        protected override void OnSheetSlide(View view, float expandedRatio)
        {
            // At or below the half-expanded ratio the margin stays at the navigation-bar height.
            var halfRatio = BottomSheetBehavior.HalfExpandedRatio;
            
            if (expandedRatio <= halfRatio)
            {
                UpdateLegendSpacing(_navBarHeight);
                return;
            }

            var transitionRange = 1f - halfRatio;
            // Example: half ratio 0.5 and expandedRatio 0.75 give range 0.5 and progress 0.5; with
            // a navigation bar of 48 px and an original margin of 16 px, spacing = 48 + (16 − 48)
            // × 0.5 = 32.
            var progress = (expandedRatio - halfRatio) / transitionRange;

            int spacing = (int)(_navBarHeight + (_legendOriginalBottomMargin - _navBarHeight) * progress);
            UpdateLegendSpacing(spacing);
        }

        protected override void OnSheetStateChanged(View bottomSheet, int newState)
        {
            base.OnSheetStateChanged(bottomSheet, newState);

            // Settled states fix the margin to the two ends of the interpolation; other states
            // keep the last slide value.
            if (newState == BottomSheetBehavior.StateExpanded)
            {
                UpdateLegendSpacing(_legendOriginalBottomMargin);
            }
            else if (newState == BottomSheetBehavior.StateHalfExpanded)
            {
                UpdateLegendSpacing(_navBarHeight);
            }
        }

        void UpdateLegendSpacing(int bottomMargin)
        {
            if (_legendContainer?.LayoutParameters is ViewGroup.MarginLayoutParams marginParams)
            {
                marginParams.BottomMargin = bottomMargin;
                _legendContainer.LayoutParameters = marginParams;
            }
        }

        protected override int? GetCustomMediumDetentHeight()
        {
            // Example: at density 2.0, 282 dp becomes 564 px; the cast truncates any fraction.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _mediumDetentHeightDp, DisplayMetrics);
        }

        protected override bool TryHandleBack()
        {
            // Reports true only when it has run the close command.
            if (ViewModel.CloseCommand.CanExecute())
            {
                ViewModel.CloseCommand.Execute();
                
                return true;
            }

            return false;
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            // Without a view there is no anchor for the tip, so the base handler decides.
            if (View == null)
            {
                return await base.HandleTip(tip);
            }

            switch (tip.TipType)
            {
                case TipType.StopViewArrivals:
                    // Wait for the schedule to appear
                    await _scheduleAnimationCompletionSource.Task;

                    // The arrivals tip is anchored to the barcode container once the bounce has
                    // finished.
                    var referenceView = View.FindViewById(Resource.Id.barcode_container);

                    await ShowTip(tip.Tip, referenceView);

                    return TipHandlerResult.Shown;
            }

            return await base.HandleTip(tip);
        }

        private void OnAnimationEnd(object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            // Loads only when the sheet has opened half-expanded; Task.Run keeps the command off
            // the animation callback's thread.
            if (BottomSheetBehavior.State != BottomSheetBehavior.StateHalfExpanded)
            {
                return;
            }

            Task.Run(async () =>
            {
                if (ViewModel.LoadStopScheduleCommand.CanExecute())
                {
                    await ViewModel.LoadStopScheduleCommand.ExecuteAsync();
                }
            });
        }

        private async Task AnimateStopScheduleLoaded()
        {
            if (BottomSheetBehavior.State != BottomSheetBehavior.StateHalfExpanded)
            {
                return;
            }
            
            // 250 ms per leg: a 500 ms wait, 250 ms up and 250 ms down, about one second after the
            // load event.
            var duration = TimeSpan.FromMilliseconds(250);
            
            // Wait for the schedule to appear
            await Task.Delay(duration * 2);

            // 50 dp, e.g. 100 px at density 2.0.
            var bounceDistance = TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, DisplayMetrics);
            
            // The animation chain only starts inside this action, so the completion source, not
            // this await, marks the end of the bounce.
            await MainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                _bottomSheet.Animate().SetDuration((long)duration.TotalMilliseconds).TranslationYBy(-bounceDistance)
                    .SetInterpolator(new AccelerateDecelerateInterpolator())
                    .WithEndAction(new Java.Lang.Runnable(() =>
                    {
                        // Moves back by the same distance, so the sheet's translation ends where
                        // it started.
                        _bottomSheet.Animate().SetDuration((long)duration.TotalMilliseconds).TranslationYBy(bounceDistance)
                            .SetInterpolator(new AccelerateDecelerateInterpolator())
                            .WithEndAction(new Java.Lang.Runnable(() =>
                            {
                                UpdateLegendSpacing(_navBarHeight);
                                // TrySetResult makes later schedule loads harmless once the source
                                // is already complete.
                                _scheduleAnimationCompletionSource.TrySetResult();
                            }));
                    }));
            });
        }
    }
}
