using Android.Views;
using Java.Lang.Reflect;

namespace SytaRio.Droid
{
    public partial class SwipeHelper
    {
        /// <summary>
        /// The item touch helper keeps the animations that bring swiped items back in its private
        /// list; one left for this view would move it again after a new touch, so it is ended and
        /// dropped from the list. Where the list can't be reached, nothing is done.
        /// </summary>
        private void RemoveStaleRecoverAnimation(View view)
        {
            Field recoverAnimationsField = FindDeclaredField(_itemTouchHelper.Class, "mRecoverAnimations");
            if (recoverAnimationsField == null)
                return;

            recoverAnimationsField.Accessible = true;
            if (recoverAnimationsField.Get(_itemTouchHelper) is not Java.Util.IList recoverAnimations)
                return;

            for (int i = recoverAnimations.Size() - 1; i >= 0; i--)
            {
                var animation = recoverAnimations.Get(i);
                Field viewHolderField = FindDeclaredField(animation.Class, "mViewHolder");
                if (viewHolderField == null)
                    continue;

                viewHolderField.Accessible = true;
                if ((viewHolderField.Get(animation) as AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder)?.ItemView == view)
                {
                    recoverAnimations.Remove(i);
                }
            }
        }
    }
}
