/*
 * A full-screen overlay holding a centred white rounded box with an indeterminate spinner. Hiding
 * takes effect at once, while showing can be delayed by ShowDelayMilliseconds and is applied on
 * the main thread.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using System;
using System.Threading.Tasks;

using Color = Android.Graphics.Color;

namespace SytaRio.Droid.Views
{
	public class LoadingIndicator : FrameLayout
	{
		/// <summary>
		/// Holds the most recently requested visibility, which can differ from the real view
		/// visibility while a delayed show is pending.
		/// </summary>
		private ViewStates _visibility;
		public int? ShowDelayMilliseconds { get; set; }
		private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();

		public override ViewStates Visibility
		{
			get => _visibility;
			set
			{
				_visibility = value;
				if (_visibility == ViewStates.Gone)
				{
					base.Visibility = ViewStates.Gone;
				}
				else
				{
					// Any value other than Gone is applied later by a background task, so reading
					// Visibility returns the requested value before the view actually changes.
					Task.Run(SetVisibilityWithDelay);
				}
			}
		}

		public LoadingIndicator(Context context, bool hasShadow) : base(context)
		{
			LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
			Elevation = TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics);
			// Uses the overridden setter, so the overlay starts hidden at once without starting a
			// delayed task.
			Visibility = ViewStates.Gone;

			var progressBarSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Resources.DisplayMetrics);

			var drawable = new GradientDrawable();
			drawable.SetShape(ShapeType.Rectangle);
			drawable.SetColor((int)Color.White);
			drawable.SetCornerRadius(TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics));

			var progressContainer = new FrameLayout(Context)
			{
				LayoutParameters = new FrameLayout.LayoutParams(progressBarSize, progressBarSize)
				{
					Gravity = GravityFlags.Center,
				},
				Background = drawable,
			};

			if (hasShadow)
			{
				// This value is in pixels rather than dp, unlike the other sizes here.
				progressContainer.Elevation = 8;
			}

			var progressBar = new ProgressBar(Context)
			{
				LayoutParameters = new FrameLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
				{
					Gravity = GravityFlags.Center,
				},
				Indeterminate = true,
			};
			progressContainer.AddView(progressBar);

			AddView(progressContainer);
		}

		private async Task SetVisibilityWithDelay()
		{
			if (ShowDelayMilliseconds != null)
			{
				await Task.Delay((int)ShowDelayMilliseconds);
			}
			// The lambda reads _visibility when it runs on the main thread, so a Gone set during
			// the delay is not overwritten by the pending show.
			await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() => base.Visibility = _visibility, true);
		}
	}
}
