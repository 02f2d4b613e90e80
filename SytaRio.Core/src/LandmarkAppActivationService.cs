using Microsoft.Extensions.Logging;
using MvvmCross;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core
{
    /// <summary>
    /// Hands a journey to the third-party landmark directions app.
    /// </summary>
    public interface ILandmarkAppActivationService
    {
        void Activate(JourneyItemViewModel journey);
    }

    /// <summary>
    /// Used where no landmark directions app is available (Branding.ShowLandmarkNavigationOptions
    /// is off): the request is only logged.
    /// </summary>
    public class DefaultLandmarkAppActivationService : ILandmarkAppActivationService
    {
        public void Activate(JourneyItemViewModel journey)
        {
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(nameof(DefaultLandmarkAppActivationService))
                .LogInformation("No landmark directions app to open itinerary {0}", journey?.ItineraryId);
        }
    }
}
