/*
 * Wraps a System.Timers.Timer behind ITimerService and raises Tick repeatedly every Timeout.
 * Timeout must be set before calling Start or StartForce, which copy it into the timer's interval.
 */
using ALVETRA.Xamarin.Core.Services;
using System;
using System.Timers;

namespace ALVETRA.Xamarin.Android
{
    public class TimerService : ITimerService
    {
        private Timer _timer;

        public TimerService()
        {
            this._timer = new Timer();
            this._timer.Elapsed += _timer_Elapsed;
        }

        public event EventHandler Tick;

        public TimeSpan Timeout { get; set; }

        public bool IsEnabled
        {
            get
            {
                return this._timer.Enabled;
            }
        }

        public void Start()
        {
            // Timeout is read only here, so changing it later takes effect only on the next start,
            // and a zero timeout is rejected by Timer.
            this._timer.Interval = this.Timeout.TotalMilliseconds;
            this._timer.Start();
        }
        public void StartForce()
        {
            this._timer.Interval = this.Timeout.TotalMilliseconds;

            // StartForce raises Tick once at once, on the caller's thread, and then starts the
            // periodic ticks.
            if (this.Tick != null)
                this.Tick(this, EventArgs.Empty);

            this._timer.Start();
        }

        public void Stop()
        {
            this._timer.Stop();
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so Tick handlers run off the UI thread.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.Tick != null)
                this.Tick(this, EventArgs.Empty);
        }
    }
}
