using System;
using Android.App;
using Android.OS;

namespace SytaRio.Droid
{
    /// <summary>
    /// Counts the started activities of the app; when the first one starts, the app has come to the
    /// foreground and AppEntersForeground is raised; when the last one stops, it has gone to the
    /// background and AppEntersBackground is raised.
    /// </summary>
    public class ForegroundObserver : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        private int _startedActivities;

        public event Action AppEntersForeground;

        public event Action AppEntersBackground;

        public void OnActivityStarted(Activity activity)
        {
            if (++_startedActivities == 1)
            {
                AppEntersForeground?.Invoke();
            }
        }

        public void OnActivityStopped(Activity activity)
        {
            if (_startedActivities > 0 && --_startedActivities == 0)
            {
                AppEntersBackground?.Invoke();
            }
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }
    }
}
