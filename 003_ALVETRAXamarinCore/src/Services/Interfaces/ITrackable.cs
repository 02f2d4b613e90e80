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
    }
}
