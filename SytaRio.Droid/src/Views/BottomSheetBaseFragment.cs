/*
 * Sets up a fragment's view as a Material bottom sheet with a large detent and an optional medium
 * detent, and reports the sheet's visible height to a shared data service. A static field records
 * the most recently created sheet, and only that sheet may write the height. OnCreateView records
 * the sheet and then configures its behaviour, the callback listener and the starting state. State
 * changes reported by the callback update the height and run the view model's close command when
 * the sheet collapses or hides. OnDestroyView reports a collapsed height before clearing the
 * static field.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;
using Google.Android.Material.BottomSheet;
using Microsoft.Maui.Devices;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Views;
using System;
using SytaRio.Core;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
	public class BottomSheetBaseFragment
	{
		/// <summary>
		/// Set by each bottom sheet as its view is created, and cleared only by that same sheet
		/// when its view is destroyed.
		/// </summary>
		public static MvxFragment CurrentBottomSheet { get; set; }
	}

	[MvxFragmentPresentation(EnterAnimation =Resource.Animation.Slide_in_up, ExitAnimation = Resource.Animation.Slide_out_down)]
	public abstract class BottomSheetBaseFragment<T> : BaseFragment<T> where T: BaseViewModel
	{
		protected override void ApplyStatusBarInset(int statusBarHeight) { }
		/// <summary>
		/// Resolved from the MvvmCross container when the fragment is constructed, so the service
		/// must be registered before any bottom sheet exists.
		/// </summary>
		protected IBindableDataService DataService { get; } = MvvmCross.Mvx.IoCProvider.Resolve<IBindableDataService>();
		protected abstract View BottomSheetView { get; }

		protected BottomSheetBehavior BottomSheetBehavior { get; private set; }
		protected BottomSheetCallbackListener BottomSheetCallback { get; private set; }

		/// <summary>
		/// Usable window height in pixels, which is the window height minus the status bar. It is
		/// also the height reported when the sheet is fully expanded.
		/// </summary>
		protected int _maxHeightPixels;
		protected int _expandedHeightPixels;
		/// <summary>
		/// Null when the subclass gives no medium height. Readers then fall back to half of the
		/// expanded or max height.
		/// </summary>
		protected int? _halfExpandedHeightPixels;
		protected int _navBarHeight;

		// Add EnterAnimation = Resource.Animation.Slide_in_up, ChildFragmentExitAnimation = Resource.Animation.Slide_out_down
		// to the MvxFragmentPresentation attribute on your subclass to animate the fragment in and out like a Bottom Sheet
		protected virtual int DefaultState { get; } = BottomSheetBehavior.StateExpanded;
		protected virtual bool IsMediumDetent { get; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// Must be set before SetupBottomSheet, because the ChangeSelectedDetent call at its
			// end only reports a height while this sheet is current.
			BottomSheetBaseFragment.CurrentBottomSheet = this;
			var res = base.OnCreateView(inflater, container, savedInstanceState);
			SetupBottomSheet();
			return res;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// sometimes the fragments are destroyed without the bottom sheet callback calling
			if (BottomSheetBehavior.State != BottomSheetBehavior.StateCollapsed &&
				BottomSheetBehavior.State != BottomSheetBehavior.StateHidden)
			{
				// This runs before CurrentBottomSheet is cleared below, since the update is
				// ignored once another sheet or null is current.
				UpdateBindableDataService(BottomSheetBehavior.StateCollapsed);
			}

			if (BottomSheetBaseFragment.CurrentBottomSheet == this ) 
			{
				BottomSheetBaseFragment.CurrentBottomSheet = null;
			}
		}

		// From https://developer.android.com/develop/ui/views/layout/bottomsheet
		private void SetupBottomSheet()
		{
			// BottomSheetView must already be inflated, which base.OnCreateView does before this
			// method is called.
			BottomSheetBehavior = BottomSheetBehavior.From(BottomSheetView);
			_navBarHeight = WindowInsetsHelper.GetNavigationBarHeight(Activity);

			// Add nav bar padding so the bottom boundary of the fragment view isn't hidden underneath the nav bar
			BottomSheetView.SetPadding(
				BottomSheetView.PaddingLeft,
				BottomSheetView.PaddingTop,
				BottomSheetView.PaddingRight,
				_navBarHeight);

			// Don't take into account the height of the window when determining the max height of the fragment.
			BottomSheetBehavior.FitToContents = false;

			// Don't show peeking sheet when closed.
			BottomSheetBehavior.PeekHeight = 1;

			// The large detent must be set up first, because the medium ratio divides by the
			// _maxHeightPixels that it computes.
			SetupLargeDetent();
			SetupMediumDetent();

			// Note that this is where the bottom sheet callback is add and state can be changed
			BottomSheetCallback = new BottomSheetCallbackListener();
			BottomSheetCallback.Slide += OnSheetSlide;
			BottomSheetCallback.StateChanged += OnSheetStateChanged;
			BottomSheetBehavior.AddBottomSheetCallback(BottomSheetCallback);

			// Setting the state here, after the callback is added, lets the listener see the
			// change, and it also reports the matching height right away.
			ChangeSelectedDetent(DefaultState);
		}

		private void SetupLargeDetent()
		{
			_maxHeightPixels = GetMaxHeight();

			var statusBarHeight = WindowInsetsHelper.GetStatusBarHeight(Activity);
			var customLargeDetent = GetCustomLargeDetentHeight();
			// A custom height is used only when it is below the max height. For example, with max
			// 2000, custom 1200 and status bar 80, the offset is Math.Max(800, 80) = 800. The
			// status bar height is the lowest allowed offset, so the sheet never slides under it.
			if (customLargeDetent != null && customLargeDetent < _maxHeightPixels)
			{
				_expandedHeightPixels = customLargeDetent.Value;
				BottomSheetBehavior.ExpandedOffset = Math.Max(_maxHeightPixels - _expandedHeightPixels, statusBarHeight);
			}
			else
			{
				_expandedHeightPixels = _maxHeightPixels;
				BottomSheetBehavior.ExpandedOffset = statusBarHeight;
			}
		}

		private void SetupMediumDetent()
		{
			if (IsMediumDetent) {
				BottomSheetBehavior.SkipCollapsed = false;

				// The ratio counts the nav bar padding against the full height including the
				// status bar. For example, a medium height of 600, nav bar 48, max 2000 and status
				// bar 80 give 648 / 2080 ≈ 0.31. Values outside (0, 1) are clamped just inside the
				// range.
				_halfExpandedHeightPixels = GetCustomMediumDetentHeight();
				if (_halfExpandedHeightPixels != null && _maxHeightPixels != 0)
				{
					var maxHeight = _maxHeightPixels + WindowInsetsHelper.GetStatusBarHeight(Activity);
					var halfRatio = (float)(_halfExpandedHeightPixels.Value + _navBarHeight) / maxHeight;

					// From the Android docs: "must be a value between 0 and 1 exclusive"
					if (halfRatio <= 0) {
						halfRatio = .001f;
					}
					else if (halfRatio >= 1) {
						halfRatio = .999f;
					}
					BottomSheetBehavior.HalfExpandedRatio = halfRatio;
				}
			}
			else
			{
				// Without a medium detent, the half-expanded ratio is pushed to its smallest legal
				// value.
				BottomSheetBehavior.SkipCollapsed = true;
				BottomSheetBehavior.HalfExpandedRatio = .001f; // From the Android docs: "must be a value between 0 and 1 exclusive"
			}
		}

		private int GetMaxHeight()
		{
			var statusBarHeight = WindowInsetsHelper.GetStatusBarHeight(Activity);
			// API level 30 and above read the current window bounds. Older levels read the decor
			// view's laid-out height instead.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 30)
			{
				// Android 11+: Use ViewManager to get current window metrics.
				return Activity.WindowManager.CurrentWindowMetrics.Bounds.Height() - statusBarHeight;
			}
			else
			{
				// Android 7-10
				return Activity.Window.DecorView.Height - statusBarHeight;
			}
		}

		protected virtual int? GetCustomLargeDetentHeight() {
			return null;
		}
		protected virtual int? GetCustomMediumDetentHeight()
		{
			return null;
		}

		protected void UpdateContentHeight(int? slideHeight = null)
		{
			// Set content height on initial transition
			var height = slideHeight ?? (BottomSheetBehavior.State != BottomSheetBehavior.StateHalfExpanded
				? _expandedHeightPixels
				: (_halfExpandedHeightPixels ?? (_expandedHeightPixels / 2))
			) + _navBarHeight;

			var parentView = BottomSheetView.Parent as View;
			// The null-conditional makes the comparison false when there is no parent view, so the
			// height is clamped only by a parent that has already been laid out.
			if (parentView?.Height >  0)
			{
				height = Math.Min(height, parentView.Height);
			}

			var layoutParams = BottomSheetView.LayoutParameters;
			layoutParams.Height = height;
			BottomSheetView.LayoutParameters = layoutParams;
		}

		protected virtual void OnSheetSlide(View view, float expandedRatio) { }
		protected virtual void OnSheetStateChanged(View bottomSheet, int newState) {
			UpdateBindableDataService(newState);
			HandleCloseStates(newState);
		}

		/// <summary>
		/// Returns true only when the sheet is collapsed or hidden and the close command was
		/// allowed to run.
		/// </summary>
		protected bool HandleCloseStates(int state) {
			if (state == BottomSheetBehavior.StateCollapsed || state == BottomSheetBehavior.StateHidden) {
				if (ViewModel.CloseCommand.CanExecute()) {
					ViewModel.CloseCommand.Execute();
					return true;
				}
			}
			return false;
		}

		protected void ChangeSelectedDetent(int bottomSheetState)
		{
			BottomSheetBehavior.State = bottomSheetState;
			UpdateBindableDataService(bottomSheetState);
		}

		protected void UpdateBindableDataService(int bottomSheetState = BottomSheetBehavior.StateCollapsed)
		{
			// Only current bottom sheet can update the service data, and can't update after being closed
			if (BottomSheetBaseFragment.CurrentBottomSheet != this) {
				return;
			}

			// Expanded reports the max height rather than any custom large detent. Half-expanded
			// adds the nav bar padding, and collapsed or hidden report 0. Other states, such as
			// dragging or settling, leave the last value in place.
			if (bottomSheetState == BottomSheetBehavior.StateExpanded) {
				DataService.CurrentBottomSheetHeight = _maxHeightPixels;
			}
			else if (bottomSheetState == BottomSheetBehavior.StateHalfExpanded) {
				DataService.CurrentBottomSheetHeight = (_halfExpandedHeightPixels ?? (_maxHeightPixels / 2)) + _navBarHeight;
			}
			else if (bottomSheetState == BottomSheetBehavior.StateCollapsed || bottomSheetState == BottomSheetBehavior.StateHidden) {
				DataService.CurrentBottomSheetHeight = 0;
			}
		}
	}

	/// <summary>
	/// Turns the Java-style bottom sheet callback overrides into C# events, so the fragment can
	/// subscribe its virtual handlers.
	/// </summary>
	public class BottomSheetCallbackListener : BottomSheetBehavior.BottomSheetCallback
	{
		public event Action<View, float> Slide;
		public event Action<View, int> StateChanged;

		public override void OnSlide(View bottomSheet, float slideOffset) => Slide?.Invoke(bottomSheet, slideOffset);

		public override void OnStateChanged(View bottomSheet, int newState) => StateChanged?.Invoke(bottomSheet, newState);
	}
}
