/*
 * Turns each TapTargetView listener callback into a C# event with the same arguments, so callers
 * can subscribe instead of subclassing. Each override calls the base behaviour first and then
 * raises its event if it has subscribers.
 */
using GetRenreVan.TapTargetViewLib;
using System;

namespace SytaRio.Droid.Views
{
	public class TapTargetViewEventListener : TapTargetView.Listener
	{
		public event Action<TapTargetView> TargetClick;
		public event Action<TapTargetView> TargetLongClick;
		public event Action<TapTargetView> OuterCircleClick;
		public event Action<TapTargetView> TargetCancel;
		public event Action<TapTargetView, bool> TargetDismissed;

		public override void OnTargetClick(TapTargetView target)
		{
			// The base click behaviour runs before subscribers are notified.
			base.OnTargetClick(target);

			TargetClick?.Invoke(target);
		}

		public override void OnTargetLongClick(TapTargetView target)
		{
			base.OnTargetLongClick(target);

			TargetLongClick?.Invoke(target);
		}

		public override void OnOuterCircleClick(TapTargetView target)
		{
			base.OnOuterCircleClick(target);

			OuterCircleClick?.Invoke(target);
		}

		public override void OnTargetCancel(TapTargetView view)
		{
			base.OnTargetCancel(view);

			TargetCancel?.Invoke(view);
		}

		public override void OnTargetDismissed(TapTargetView view, bool userInitiated)
		{
			// userInitiated is passed through unchanged, so subscribers can tell a user dismissal
			// from a programmatic one.
			base.OnTargetDismissed(view, userInitiated);

			TargetDismissed?.Invoke(view, userInitiated);
		}
	}
}
