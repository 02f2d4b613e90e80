/*
 * Times a block from construction until Dispose and logs "<details> took Nms" under this class's
 * name, where N is the elapsed whole milliseconds.
 */
namespace ALVETRA.Xamarin.Core
{
    using System;
    using System.Diagnostics;
    using Microsoft.Extensions.Logging;
    using MvvmCross;

    public class MeasureAndWriteToTrace : IDisposable
    {
        private Stopwatch _stopwatch;
        private string _actionDetails;

        public MeasureAndWriteToTrace(string actionDetails)
        {
            _actionDetails = actionDetails;
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            // The time is read before the stopwatch reference is dropped, because the log call
            // below only needs the number.
            var milliseconds = _stopwatch.ElapsedMilliseconds;
            _stopwatch = null;

            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(nameof(MeasureAndWriteToTrace)).LogInformation("{0} took {1}ms", _actionDetails, milliseconds);
        }
    }
}
