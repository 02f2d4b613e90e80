/*
 * Holds one process-wide activity reference, which ResetContext sets or clears and Current reads
 * for services that start intents or show dialogs.
 */
using Android.App;
using Android.Content;

namespace ALVETRA.Xamarin.Android.Services
{
    public class ActivityContext
    {
        #region Fields

        private static Activity _current = null;

        #endregion

        #region Public Properties

        public static Activity Current
        {
            get { return _current; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calling it with no argument clears the reference, after which Current returns null.
        /// </summary>
        public static void ResetContext(Activity context = null)
        {
            _current = context;
        }

        #endregion

    }
}
