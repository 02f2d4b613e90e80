/*
 * Persists settings JSON for SettingsService in the app's private shared preferences file named
 * "Settings", one string entry per key; derived classes supply the settings type.
 */
using Android.Content;
using Android.OS;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Android.Graphics;
using Android.App;

namespace ALVETRA.Xamarin.Android.Services
{
    /// <summary>
    /// Represents Android-specific settings service
    /// </summary>
    public abstract class AndroidSettingsService<T> : SettingsService<T> where T : BaseAppSettings
    {
        private readonly ISharedPreferences _sharedPrefs;

        protected AndroidSettingsService()
            : base()
        {
            // Opened once per instance; Private mode limits the file to this app.
            _sharedPrefs = Application.Context.GetSharedPreferences("Settings", FileCreationMode.Private);
        }
        protected override string LoadSettingsJson(string key)
        {
            // Returns null when the key has never been saved.
            return _sharedPrefs.GetString(key, null);
        }

        protected override void SaveSettingsJson(string key, string settingsJson)
        {
            var sharedPrefEditor = _sharedPrefs.Edit();
            sharedPrefEditor.PutString(key, settingsJson);
            // Commit writes synchronously, so the value is stored when the method returns.
            sharedPrefEditor.Commit();
        }
    }
}
