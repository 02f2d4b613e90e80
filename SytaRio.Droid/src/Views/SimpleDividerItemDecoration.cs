/*
 * Draws a divider drawable along the bottom edge of each visible row in a RecyclerView, inset by a
 * fixed padding on both sides.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace SytaRio.Droid.Views
{
    public class SimpleDividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _padding;
        private Context _context;
        private Drawable _divider;

        public SimpleDividerItemDecoration(Context context, int paddingDp)
        {
            _context = context;
            _divider = _context.Resources.GetDrawable(Resource.Drawable.divider);
            // Converts the dp padding to pixels, truncating: at density 2.0, 16 dp gives 32 px.
            _padding = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, paddingDp, _context.Resources.DisplayMetrics);
        }

        public override void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            int left = _padding;
            int right = parent.Width - _padding;

            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);
                var layoutParams = (RecyclerView.LayoutParams) child.LayoutParameters;
                // The divider starts just below the child's bottom margin and is as tall as the
                // drawable's intrinsic height.
                int top = child.Bottom + layoutParams.BottomMargin;
                int bottom = top + _divider.IntrinsicHeight;
                _divider.SetBounds(left, top, right, bottom);
                _divider.Draw(c);
            }
        }
    }
}
