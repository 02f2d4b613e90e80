/*
 * Contract for a timer that raises Tick, with start, forced start and stop.
 */
using System;

namespace ALVETRA.Xamarin.Core.Services
{
    public interface ITimerService
    {
        event EventHandler Tick;

        TimeSpan Timeout { get; set; }

        bool IsEnabled { get; }

        void Start();

        void StartForce();

        void Stop();
    }
}
