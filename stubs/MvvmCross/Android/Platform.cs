// Stand-in for MvvmCross.Platforms.Android: the application's globals and the activity on top,
// which a lifecycle monitor registered with the application keeps as activities are created,
// resumed and destroyed.
using Android.App;
using Android.Content;
using Android.OS;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidGlobals
    {
        Context ApplicationContext { get; }
    }

    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>Keeps the activity on top: the one last created or resumed and not destroyed since.</summary>
    public class MvxAndroidLifetimeMonitor : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IMvxAndroidCurrentTopActivity
    {
        private readonly List<Activity> _activities = new();

        public Activity Activity
        {
            get
            {
                lock (_activities)
                    return _activities.LastOrDefault();
            }
        }

        private void MoveToTop(Activity activity)
        {
            lock (_activities)
            {
                _activities.Remove(activity);
                _activities.Add(activity);
            }
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => MoveToTop(activity);

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity) => MoveToTop(activity);

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
            lock (_activities)
                _activities.Remove(activity);
        }
    }
}
