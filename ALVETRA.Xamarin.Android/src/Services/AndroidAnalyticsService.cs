/*
 * Sends analytics to the base AnalyticsService and to a Google Analytics tracker, and starts
 * Xamarin Insights. The static key, property id and application name must be assigned before Init,
 * which BaseApplication.OnCreate calls after ApplyAnalyticsServiceSettings. Init must run before
 * any tracking call because it creates the shared tracker. Most Track methods call the base
 * implementation first, then build a hit with a fixed category and send it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using MvvmCross;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Xamarin;
using Application = Android.App.Application;
using Context = Android.Content.Context;
using ALVETRA.Xamarin.Core.Services;
using Android.Gms.Analytics;

namespace ALVETRA.Xamarin.Android.Services
{
    public class AndroidAnalyticsService : AnalyticsService
    {
        #region Public Properties

        /// <summary>
        /// Created eagerly, and the private constructor keeps other code from creating more, so
        /// every caller shares this one instance.
        /// </summary>
        private static readonly AndroidAnalyticsService _instance = new AndroidAnalyticsService();

        public static AndroidAnalyticsService Instance
        {
            get { return _instance; }
        }

        public static string XamarinInsightsKey { get; set; }

        public static string GoogleAnalyticsPropertyId { get; set; }

        public static string ApplicationName { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Null until InitGoogleAnalyticsTracker runs; every tracking method sends through it.
        /// </summary>
        private Tracker _gaTracker;

        #endregion

        private AndroidAnalyticsService()
        {
        }

        public override void Init()
        {
            InitGoogleAnalyticsTracker();
            Insights.Initialize(XamarinInsightsKey, BaseApplication.Instance, false);
        }

        public override void Identify()
        {
            base.Identify();
            var platform = Mvx.IoCProvider.Resolve<IPlatformService>();

            var appVersion = platform.AppVersion;
            // Falls back to "Anonymous" when the user id is null, empty or whitespace, and the
            // same value becomes both the tracker client id and the event label.
            var clientId = !string.IsNullOrWhiteSpace(UserContext.Current.UserId) ? UserContext.Current.UserId : "Anonymous";

            _gaTracker.SetAppVersion(appVersion);
            _gaTracker.SetAppName(ApplicationName);
            _gaTracker.SetClientId(clientId);

            HitBuilders.EventBuilder hitBuilder = new HitBuilders.EventBuilder("Users", "Unique Users");
            hitBuilder.SetLabel(clientId);

            _gaTracker.Send(hitBuilder.Build());
        }

        public override void TrackError(Exception ex, string action = null)
        {
            base.TrackError(ex, action);
            // A blank action becomes the fixed text, which is used as the event action while the
            // exception message becomes the label.
            var label = string.IsNullOrWhiteSpace(action) ? "Action was not defined" : action;

            HitBuilders.EventBuilder hitBuilder = new HitBuilders.EventBuilder("Errors", label);
            hitBuilder.SetLabel(ex.Message);

            _gaTracker.Send(hitBuilder.Build());
        }

        public override void TrackEvent(string eventName, Dictionary<string, string> eventParams, string action = null)
        {
            // The parameter dictionary goes only to the base call; the Google Analytics hit
            // carries just the name and label.
            base.TrackEvent(eventName, eventParams, action);
            var label = string.IsNullOrWhiteSpace(action) ? "Label was not defined" : action;

            HitBuilders.EventBuilder hitBuilder = new HitBuilders.EventBuilder("Events", eventName);
            hitBuilder.SetLabel(label);

            _gaTracker.Send(hitBuilder.Build());
        }

        public override void TrackEventTime(string eventName, int eventValue)
        {
            // eventValue is sent as the timing interval under the Performance category, and the
            // base class is not called.
            HitBuilders.TimingBuilder hitBuilder = new HitBuilders.TimingBuilder("Performance", eventName, eventValue);
            _gaTracker.Send(hitBuilder.Build());
        }

        public override ITrackable TrackEventTime(string eventName)
        {
            return new GoogleTrackableHandle("Performance", eventName, _gaTracker);
        }

        public override void TrackPageView(string pageName)
        {
            base.TrackPageView(pageName);
            _gaTracker.SetScreenName(pageName);
            _gaTracker.Send(new HitBuilders.ScreenViewBuilder().Build());
        }

        private void InitGoogleAnalyticsTracker()
        {
            // Returns early on repeat calls, so a second Init keeps the existing tracker.
            if (_gaTracker != null)
                return;

            GoogleAnalytics gaService = GoogleAnalytics.GetInstance(Application.Context);
            var tracker = gaService.NewTracker(GoogleAnalyticsPropertyId);
            tracker.EnableAdvertisingIdCollection(true);
            tracker.EnableAutoActivityTracking(true);
            tracker.EnableExceptionReporting(true);
            // The timeout is in seconds, so 300 ends a session after five minutes of inactivity.
            tracker.SetSessionTimeout(300);

            _gaTracker = tracker;
        }
    }
}
