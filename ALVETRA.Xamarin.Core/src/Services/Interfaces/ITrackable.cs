using System;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    /// <summary>
    /// Disposable, so it can be used in a using block.
    /// </summary>
    public interface ITrackable : IDisposable
    {
        void Start();

        void Stop();

        /// <summary>
        /// A value measured by the caller; when set, it is reported instead of the elapsed time.
        /// </summary>
        float? Value { get; set; }
    }
}
