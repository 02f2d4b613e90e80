/*
 * A linear layout manager whose vertical and horizontal scrolling can each be switched off at run
 * time through two flags. Both flags start enabled.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace SytaRio.Droid.Views
{
	public class CustomLayoutManager : LinearLayoutManager
	{
		public bool IsVerticalScrollEnabled { get; set; } = true;
		public bool IsHorizontalScrollEnabled { get; set; } = true;
		public CustomLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
		{
		}

		public override bool CanScrollVertically()
		{
			return IsVerticalScrollEnabled;
		}

		public override bool CanScrollHorizontally()
		{
			return IsHorizontalScrollEnabled;
		}
	}
}
