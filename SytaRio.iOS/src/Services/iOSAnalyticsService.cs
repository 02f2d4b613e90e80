using ALVETRA.Xamarin.Core.Services;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// The iOS app sends its analytics events through Firebase (FirebaseService); the reports of the
    /// shared analytics service go to the app log, as the base writes them.
    /// </summary>
    public class iOSAnalyticsService : AnalyticsService
    {
    }
}
