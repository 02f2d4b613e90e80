/*
 * Abstract Android application that records itself in a static field and configures analytics when
 * the process starts. Subclasses supply the analytics settings, which OnCreate applies before
 * initializing the analytics service.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.OS;
using Xamarin;
using Context = Android.Content.Context;

namespace ALVETRA.Xamarin.Android.Services
{
    public abstract class BaseApplication : Application
    {
        private static BaseApplication _instance;

        protected BaseApplication() : base()
        {
            _instance = this;
        }

        /// <summary>
        /// Used by the runtime when wrapping an existing Java object; it also records the instance,
        /// so Instance is set whichever constructor runs.
        /// </summary>
        protected BaseApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            _instance = this;
        }

        public static BaseApplication Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Order matters: the subclass must apply the Insights key, property id and application
        /// name before Init reads them.
        /// </summary>
        public override void OnCreate()
        {
            //configure analytics
            ApplyAnalyticsServiceSettings();
            AndroidAnalyticsService.Instance.Init();
        }

        /// <summary>
        /// Should be redefined in successors and required settings for AndroidAnalyticsService should be applied
        /// </summary>
        protected abstract void ApplyAnalyticsServiceSettings();

        public override void OnTerminate()
        {
        }
    }
}
