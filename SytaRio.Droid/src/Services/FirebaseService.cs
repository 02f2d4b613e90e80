/*
 * Sends analytics events to Firebase Analytics, turning string parameters into an Android Bundle.
 */
using System.Collections.Generic;
using Android.OS;
using Firebase.Analytics;
using SytaRio.Core.Services;

namespace SytaRio.Droid.Services
{
    public class FirebaseService : BaseFirebaseService
    {
        private FirebaseAnalytics _analyticsInstance;

        /// <summary>
        /// Collection is switched on at construction, so events are recorded from the first
        /// LogEvent.
        /// </summary>
        public FirebaseService()
        {
            _analyticsInstance = FirebaseAnalytics.GetInstance(Android.App.Application.Context);
            _analyticsInstance.SetAnalyticsCollectionEnabled(true);
            Firebase.FirebaseApp.InitializeApp(Android.App.Application.Context);
        }

        public override void LogEvent(string name, Dictionary<string, string> parameters = null)
        {
            Bundle? bundle = null;
            // With null or empty parameters, the event is logged with a null bundle and so carries
            // no parameters.
            if (parameters != null && parameters.Count > 0)
            {
                bundle = new Bundle();
                foreach (var (key, value) in parameters)
                {
                    bundle.PutString(key, value);
                }
            }

            _analyticsInstance.LogEvent(name, bundle);
        }
    }
}
