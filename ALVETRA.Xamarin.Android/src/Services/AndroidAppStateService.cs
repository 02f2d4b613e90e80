/*
 * Android subclass of AppStateService whose load returns null for every key and whose save stores
 * nothing, so this class itself keeps no app state; derived classes supply the state type.
 */
using Android.Content;
using Android.OS;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace ALVETRA.Xamarin.Android.Services
{
    /// <summary>
    /// Represents Android-specific offline store
    /// </summary>
    public abstract class AndroidAppStateService<T> : AppStateService<T> where T : BaseAppState, new()
    {
        protected override string LoadAppStateJson(string key)
        {
            return null;
        }

        protected override void SaveAppStateJson(string key, string appStateJson)
        {
        }
    }
}
