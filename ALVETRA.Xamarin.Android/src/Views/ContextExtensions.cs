/*
 * Adds extension methods for each of the four Context.ObtainStyledAttributes overloads. Each
 * passes its arguments through unchanged and returns the resulting TypedArray wrapped in a
 * DisposableTypedArray.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace ALVETRA.Xamarin.Android.Views
{
    public static class ContextExtensions
    {
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs));
        }

        /// <summary>
        /// Here the attribute values come from the style resource resid rather than from an
        /// attribute set.
        /// </summary>
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int resid, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(resid, attrs));
        }

        /// <summary>
        /// defStyleAttr and defStyleRes supply the theme attribute and the style resource that are
        /// used as fallbacks for attributes the set does not define.
        /// </summary>
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes));
        }
    }
}
