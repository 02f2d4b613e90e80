using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for reporting errors, events, page views and timings to analytics.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Init this instance.
        /// </summary>
        void Init();

        /// <summary>
        /// Identify the user for analytics.
        /// </summary>
        void Identify();

        /// <summary>
        /// Tracks the error.
        /// </summary>
        /// <param name="ex">Exception.</param>
        /// <param name="action">Action.</param>
        void TrackError(Exception ex, [CallerMemberName]string action = null);

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventParams">Event Params.</param>
        /// <param name="eventLabel">Event Label.</param>
        void TrackEvent(string eventName, Dictionary<string, string> eventParams = null, string eventLabel = null);

        /// <summary>
        /// Tracks the page view.
        /// </summary>
        /// <param name="pageName">Page name.</param>
        void TrackPageView(string pageName);

        /// <summary>
        /// Tracks the event timing.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventValue">Event value.</param>
        void TrackEventTime(string eventName, int eventValue);

        /// <summary>
        /// Tracks the event timing.
        /// </summary>
        /// <returns>The event timing.</returns>
        /// <param name="eventName">Event name.</param>
        ITrackable TrackEventTime(string eventName);

        /// <summary>
        /// Writes a line to the analytics log.
        /// </summary>
        void Log(string tag, string message);

        /// <summary>
        /// Tracks an event with a numeric value.
        /// </summary>
        void TrackEvent(string category, string action, string label, int value);

        /// <summary>
        /// Starts timing an event; the time is reported when the handle is stopped or disposed.
        /// </summary>
        ITrackable CreateTrackableEvent(string category, string action, string label);
    }
}
