using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace SytaRio.Droid
{
    /// <summary>
    /// The app's presenter: shows the activities and fragments of the view assemblies Setup lists.
    /// A screen that is closed while another is in front of it (the filters, under the picker they
    /// open with no way back) closes with the screens over it, as a modal closes on iOS with what
    /// it pushed.
    /// </summary>
    public class AndroidViewPresenter : MvxAndroidViewPresenter
    {
        private readonly List<Activity> _activities = new List<Activity>();

        public AndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
            ((Application)Application.Context).RegisterActivityLifecycleCallbacks(new ActivityList(_activities));
        }

        public override async Task<bool> Close(IMvxViewModel viewModel)
        {
            if (await base.Close(viewModel))
                return true;

            var index = _activities.FindIndex(a => (a as MvxActivity)?.ViewModel == viewModel);
            if (index < 0)
                return false;
            foreach (var activity in _activities.Skip(index).Reverse().ToList())
                activity.Finish();
            return true;
        }

        /// <summary>The app's activities, in the order they were created, until destroyed.</summary>
        private class ActivityList(List<Activity> activities) : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => activities.Add(activity);

            public void OnActivityDestroyed(Activity activity) => activities.Remove(activity);

            public void OnActivityStarted(Activity activity)
            {
            }

            public void OnActivityResumed(Activity activity)
            {
            }

            public void OnActivityPaused(Activity activity)
            {
            }

            public void OnActivityStopped(Activity activity)
            {
            }

            public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
            {
            }
        }
    }
}
