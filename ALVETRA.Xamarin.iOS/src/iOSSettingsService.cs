using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using Foundation;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// Represents iOS-specific settings service: the settings are kept in the app's user defaults.
    /// </summary>
    public abstract class iOSSettingsService<T> : SettingsService<T> where T : BaseAppSettings
    {
        protected override string LoadSettingsJson(string key)
        {
            // Returns null when the key has never been saved.
            return NSUserDefaults.StandardUserDefaults.StringForKey(key);
        }

        protected override void SaveSettingsJson(string key, string settingsJson)
        {
            NSUserDefaults.StandardUserDefaults.SetString(settingsJson, key);
            NSUserDefaults.StandardUserDefaults.Synchronize();
        }
    }
}
