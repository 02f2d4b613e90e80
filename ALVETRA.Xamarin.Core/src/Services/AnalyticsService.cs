/*
 * Writes analytics reports to a logger resolved from the MvvmCross container, as a base that
 * platform services override. The overloads funnel into a few core methods: a
 * category/action/label event becomes a named event with one parameter, and a timed event returns
 * a TimingTrackableHandle that calls back TrackEventTime(name, ms) when stopped, so overriding
 * those core methods also covers the rest.
 */
namespace ALVETRA.Xamarin.Core.Services
{
    using System;
    using System.Collections.Generic;
    using Interfaces;
    using Microsoft.Extensions.Logging;
    using MvvmCross;

    /// <summary>
    /// Base of the platform analytics services: writes every report to the app log; platforms
    /// override to send them on.
    /// </summary>
    public abstract class AnalyticsService : IAnalyticsService
    {
        private ILogger _logger;

        protected ILogger Logger
        {
            get
            {
                // The logger is created on first use under the concrete type's name; while no
                // ILoggerFactory is registered it stays null and the next call tries again, and
                // each report uses ?. so it is dropped instead of throwing.
                if (_logger == null && Mvx.IoCProvider.TryResolve<ILoggerFactory>(out var loggerFactory))
                {
                    _logger = loggerFactory.CreateLogger(GetType().Name);
                }

                return _logger;
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Identify()
        {
            Logger?.LogInformation("Identify user {UserId}", Helpers.UserContext.Current.UserId);
        }

        public virtual void Log(string tag, string message)
        {
            Logger?.LogDebug("{Tag}: {Message}", tag, message);
        }

        public virtual void TrackError(Exception ex, string action = null)
        {
            Logger?.LogError(ex, "Error in {Action}", action);
        }

        public virtual void TrackEvent(string eventName, Dictionary<string, string> eventParams = null, string eventLabel = null)
        {
            Logger?.LogInformation("Event {EventName} {EventLabel}", eventName, eventLabel);
        }

        public virtual void TrackEvent(string category, string action, string label, int value)
        {
            // For example TrackEvent("Video", "Play", "Intro", 3) becomes TrackEvent("Video",
            // {"Play": "3"}, "Intro").
            TrackEvent(category, new Dictionary<string, string> { { action, value.ToString() } }, label);
        }

        public virtual void TrackPageView(string pageName)
        {
            Logger?.LogInformation("Page {PageName}", pageName);
        }

        public virtual void TrackEventTime(string eventName, int eventValue)
        {
            Logger?.LogInformation("Timing {EventName} {EventValue}ms", eventName, eventValue);
        }

        public virtual ITrackable TrackEventTime(string eventName)
        {
            return TrackEventTime(eventName, null);
        }

        public virtual ITrackable TrackEventTime(string eventName, string actionName)
        {
            // The method group binds to TrackEventTime(string, int), so an override of that
            // overload also receives these timings.
            return new TimingTrackableHandle(eventName, actionName, TrackEventTime);
        }

        public virtual ITrackable CreateTrackableEvent(string category, string action, string label)
        {
            // The arguments ("Nav", "Open", "Menu") time an event that the handle names "Nav Open
            // Menu".
            return TrackEventTime(category, string.Format("{0} {1}", action, label));
        }
    }
}
