/*
 * Times a block from construction to disposal and logs the elapsed whole milliseconds under the
 * "MAO" category. The label defaults to the calling member's name. Stop ends timing early and
 * returns the elapsed time, and Dispose then logs that stopped duration instead of timing on until
 * disposal.
 */
namespace ALVETRA.Xamarin.Core
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.Extensions.Logging;
    using MvvmCross;

    public class MeasureAndOutput : IDisposable
    {
        Stopwatch _stopwatch;
        string _description;

        public MeasureAndOutput([CallerMemberName]string description = "")
        {
            _description = description;
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        public TimeSpan Stop()
        {
            _stopwatch.Stop();
            return _stopwatch.Elapsed;
        }

        public void Dispose()
        {
            // The check lets Dispose follow an earlier Stop without changing the measured time.
            if (_stopwatch.IsRunning)
            {
                _stopwatch.Stop();
            }

            // Despite its name, this holds whole milliseconds, truncated: 1.7 seconds logs as
            // 1700.
            Int64 ticks = _stopwatch.ElapsedMilliseconds;
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("MAO").LogInformation("Action [{0}] took {1}ms", _description, ticks);
        }
    }
}
