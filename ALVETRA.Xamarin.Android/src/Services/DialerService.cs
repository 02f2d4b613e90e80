using Android.Content;
using Android.Net;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System;

namespace ALVETRA.Xamarin.Android.Services
{
    /// <summary>
    /// Provide Android-specific implementation of <see cref="IDialerService"/>.
    /// </summary>
    public class DialerService : IDialerService
    {
        public DialerService() : base()
        {
        }

        public void Call(string number, string title = null)
        {
            // Get active activity
            var activity = ActivityContext.Current;
            // Nothing is dialed when no activity is registered in ActivityContext.
            if (activity == null)
                return;

            // Build call link
            var call = string.Format("tel:{0}", number, title);

            // Initialize phone's dialer
            var callIntent = new Intent(Intent.ActionCall, global::Android.Net.Uri.Parse(call));

            // Route it
            activity.StartActivity(callIntent);
        }
    }
}
