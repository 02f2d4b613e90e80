using Android.App;
using Android.Content;
using Android.Graphics;

namespace SytaRio.Droid
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Reads a colour such as "#1565C0"; false, with the colour left transparent, when the text
        /// is not one.
        /// </summary>
        public static bool SafeParseColor(this string value, out Color color)
        {
            try
            {
                color = Color.ParseColor(value);
                return true;
            }
            catch (System.Exception)
            {
                color = Color.Transparent;
                return false;
            }
        }

        /// <summary>
        /// The colour the text names, or the colour resource given when it names none.
        /// </summary>
        public static Color SafeParseColor(this string value, int defaultColorRes)
            => value.SafeParseColor(out Color color) ? color : Application.Context.Resources.GetColor(defaultColorRes);

        public static System.Drawing.Color GetColorByResourceId(this Context context, int colorResourceId)
            => System.Drawing.Color.FromArgb(context.Resources.GetColor(colorResourceId).ToArgb());

        public static Color ToPlatformColor(this System.Drawing.Color color) => new Color(color.ToArgb());
    }
}
