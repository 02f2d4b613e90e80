/*
 * Times one operation and reports it as a Google Analytics timing hit under the given category and
 * name. The stopwatch starts in the constructor and Stop or Dispose sends the hit, so a using
 * block measures its body.
 */
using System.Diagnostics;
using Android.Gms.Analytics;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Application = Android.App.Application;

namespace ALVETRA.Xamarin.Android.Services
{
    public class GoogleTrackableHandle : ITrackable
    {
        private Tracker _gaTracker;
        private readonly string _eventName;
        private readonly string _eventCategory;

        private readonly Stopwatch _stopwatch = new Stopwatch();

        public GoogleTrackableHandle(string eventCategory, string eventName, Tracker gaTracker)
        {
            _gaTracker = gaTracker;
            _eventName = eventName;
            _eventCategory = eventCategory;

            Start();
        }

        /// <summary>
        /// When set, replaces the measured time as the reported value; for example 12.7 is cast to
        /// long and sent as 12.
        /// </summary>
        public float? Value { get; set; }

        public void Start()
        {
            _stopwatch.Start();
        }

        public void Stop()
        {
            // Each call sends another hit, and Start after Stop resumes the stopwatch rather than
            // resetting it, so Dispose after Stop reports a second time.
            _stopwatch.Stop();

            HitBuilders.TimingBuilder hitBuilder = new HitBuilders.TimingBuilder(_eventCategory, _eventName, (long)(Value ?? _stopwatch.ElapsedMilliseconds));

            _gaTracker.Send(hitBuilder.Build());
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
