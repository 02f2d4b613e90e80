/*
 * Binds the Android settings service base to AppSettings, with the key "settings" and
 * AppSettings.Default() as its factory.
 */
using ALVETRA.Xamarin.Android.Services;
using SytaRio.Core;

namespace SytaRio.Droid
{
    public class SettingsSerivce : AndroidSettingsService<AppSettings>
    {
        protected override AppSettings CreateAppSettings() => AppSettings.Default();

        protected override string AppSettingsKey => "settings";
    }
}
