/*
 * A full-screen overlay that switches between an offline panel and a short online banner as
 * IsOnline changes. Going offline shows a white panel with an icon, a title and a subtitle. Coming
 * back online swaps in a green banner and starts a five-second timer, whose handler hides the
 * banner on the main thread. The view adds itself to the given parent when it is constructed.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using MvvmCross;
using MvvmCross.Base;
using System;
using SytaRio.Core.Localization;

using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using Timer = System.Timers.Timer;

namespace SytaRio.Droid.Views
{
	public class OfflineView : FrameLayout
	{
		/// <summary>
		/// Fires on a thread-pool thread, which is why its handler sends the UI change to the main
		/// thread.
		/// </summary>
		private readonly Timer _hideTimer;
		private readonly TimeSpan _hideOnlineInterval = new TimeSpan(hours: 0, minutes: 0, seconds: 5);
		private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
		private readonly FrameLayout _offlineView;
		private readonly FrameLayout _onlineView;

		/// <summary>
		/// Starts as true, so the first real change is going offline, and setting true at the start
		/// does nothing.
		/// </summary>
		private bool _isOnline = true;

		public bool IsOnline
		{
			get => _isOnline;
			set
			{
				// Repeated values are ignored, so the timer is not restarted while the view is
				// already online.
				if (_isOnline == value)
					return;
				_isOnline = value;

				if (_isOnline)
				{
					_offlineView.Visibility = ViewStates.Gone;
					_onlineView.Visibility = ViewStates.Visible;
					// Only the online banner is timed. The offline panel stays until IsOnline
					// becomes true.
					_hideTimer.Start();
				}
				else
				{
					_onlineView.Visibility = ViewStates.Gone;
					_offlineView.Visibility = ViewStates.Visible;
				}
			}
		}

		public OfflineView(Context context, ViewGroup superview) : base(context)
		{
			LayoutParameters = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

			// The interval is 5000 ms, taken from _hideOnlineInterval.
			_hideTimer = new Timer(_hideOnlineInterval.TotalMilliseconds);
			_hideTimer.Elapsed += OnHideTimerElapsed;

			_offlineView = CreateOfflineView();
			_onlineView = CreateOnlineView();

			// Adds itself to the superview, so callers should not add it again.
			superview.AddView(this);
		}

		/// <summary>
		/// Builds the offline panel: a white full-size layer with a vertical column of a wifi icon,
		/// a title and a side-margined subtitle. The panel starts Gone.
		/// </summary>
		private FrameLayout CreateOfflineView()
		{
			var view = new FrameLayout(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent),
				Visibility = ViewStates.Gone
			};
			view.SetBackgroundColor(Color.White);
			AddView(view);

			var linearLayout = new LinearLayout(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
				{
					Gravity = GravityFlags.Center,
				},
				Orientation = Orientation.Vertical
			};
			view.AddView(linearLayout);

			var imageView = new ImageView(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
				{
					Gravity = GravityFlags.Center,
				},
			};
			imageView.SetImageResource(Resource.Drawable.ic_wifi_gray_64dp);
			linearLayout.AddView(imageView);

			var titleView = new TextView(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
				{
					TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics),
				},
				Gravity = GravityFlags.Center,
				Text = AppStrings.OfflineViewAppOffline
			};
			titleView.SetTextAppearance(Resource.Style.TextAppearance_MaterialComponents_Headline2);
			linearLayout.AddView(titleView);

			var subtitleView = new TextView(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
				{
					LeftMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 32, Resources.DisplayMetrics),
					TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 8, Resources.DisplayMetrics),
					RightMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 32, Resources.DisplayMetrics),
				},
				Gravity = GravityFlags.Center,
				Text = AppStrings.OfflineViewNetworkUnavailable
			};
			subtitleView.SetTextAppearance(Resource.Style.TextAppearance_MaterialComponents_Body1);
			linearLayout.AddView(subtitleView);

			return view;
		}

		/// <summary>
		/// Builds the online banner: a wrap-height green strip with white centred text and 16 dp
		/// margins. The banner starts Gone.
		/// </summary>
		private FrameLayout CreateOnlineView()
		{

			var view = new FrameLayout(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
				Visibility = ViewStates.Gone
			};
			var backgroundColor = ContextCompat.GetColor(Context, Resource.Color.green_indicated);
			view.SetBackgroundColor(new Color(backgroundColor));
			AddView(view);

			var textView = new TextView(Context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
				{
					LeftMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics),
					TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics),
					RightMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics),
					BottomMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, Resources.DisplayMetrics),
				},
				Gravity = GravityFlags.Center,
				Text = AppStrings.OfflineViewAppOnline
			};
			textView.SetTextAppearance(Resource.Style.TextAppearance_MaterialComponents_Body1);
			textView.SetTextColor(Color.White);
			view.AddView(textView);

			return view;

		}

		private void OnHideTimerElapsed(object? sender, ElapsedEventArgs e)
		{
			// Stopping here makes each Start a single five-second countdown rather than a
			// repeating one.
			_hideTimer.Stop();

			_mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
			{
				// check that the view is still "IsOnline" as the user may have moved to another screen before the timer ended
				if (_isOnline)
				{
					_onlineView.Visibility = ViewStates.Gone;
				}
			}, true);
		}
	}
}
