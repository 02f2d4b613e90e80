/*
 * A Stopwatch-based ITrackable: the constructor fixes the reported name and starts timing, and
 * Stop, called directly or through Dispose in a using block, reports once per run.
 */
namespace ALVETRA.Xamarin.Core.Services
{
    using System;
    using System.Diagnostics;
    using Interfaces;

    /// <summary>
    /// Times one action from construction until Stop or Dispose and reports the milliseconds
    /// through the given callback.
    /// </summary>
    public class TimingTrackableHandle : ITrackable
    {
        private readonly string _eventName;
        private readonly Action<string, int> _reportTime;
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public TimingTrackableHandle(string eventName, string actionName, Action<string, int> reportTime)
        {
            // The arguments ("Load", "Feed") give "Load Feed", while a null or empty action leaves
            // "Load".
            _eventName = string.IsNullOrEmpty(actionName) ? eventName : string.Format("{0} {1}", eventName, actionName);
            _reportTime = reportTime;
            Start();
        }

        public float? Value { get; set; }

        public void Start()
        {
            _stopwatch.Start();
        }

        public void Stop()
        {
            // A second Stop, or a Dispose after Stop, reports nothing.
            if (!_stopwatch.IsRunning)
            {
                return;
            }

            _stopwatch.Stop();
            // A set Value replaces the measured time and is truncated to int, so 12.7 gives 12.
            _reportTime(_eventName, Value.HasValue ? (int)Value.Value : (int)_stopwatch.ElapsedMilliseconds);
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
