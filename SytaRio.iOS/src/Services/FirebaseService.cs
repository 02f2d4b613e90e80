/*
 * Sends analytics events to Firebase Analytics, turning the string map into an NSMutableDictionary
 * of NSString keys and values.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using Foundation;
using SytaRio.Core.Services;

namespace SytaRio.iOS.Services
{
    public class FirebaseService : BaseFirebaseService
    {
        public override void LogEvent(string name, Dictionary<string, string> parameters = null)
        {
            // An empty or missing parameter map logs the event with no parameters.
            NSMutableDictionary values = null;
            if (parameters != null && parameters.Count > 0)
            {
                values = new NSMutableDictionary();
                foreach (var (key, value) in parameters)
                {
                    // The source keys are unique, so each Add puts in a distinct entry.
                    values.Add(new NSString(key), new NSString(value));
                }
            }

            Analytics.LogEvent(name, values);
        }
    }
}
