using System;
using ALVETRA.Xamarin.Core.Services;
using Foundation;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// A repeating timer on NSTimer, ticking every Timeout from the start.
    /// </summary>
    public class TimerService : ITimerService
    {
        private NSTimer _timer;

        public event EventHandler Tick;

        public TimeSpan Timeout { get; set; }

        public bool IsEnabled => _timer?.IsValid ?? false;

        /// <summary>
        /// Timeout is read only when starting, so changing it while running has no effect until the
        /// next start.
        /// </summary>
        public void Start()
        {
            Stop();
            _timer = NSTimer.CreateRepeatingScheduledTimer(Timeout, timer => Tick?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Raises Tick once immediately, on the caller's thread, before the periodic ticks begin.
        /// </summary>
        public void StartForce()
        {
            Tick?.Invoke(this, EventArgs.Empty);
            Start();
        }

        public void Stop()
        {
            _timer?.Invalidate();
            _timer = null;
        }
    }
}
