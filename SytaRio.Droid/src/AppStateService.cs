using ALVETRA.Xamarin.Android.Services;
using SytaRio.Core.Common;

namespace SytaRio.Droid
{
    /// <summary>
    /// The app state the view models share, kept for the life of the process as 002's Android
    /// store does.
    /// </summary>
    public class AppStateService : AndroidAppStateService<AppState>
    {
    }
}
