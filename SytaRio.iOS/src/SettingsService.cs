/*
 * Gives the iOS settings base class a fresh default AppSettings and the key "settings" that it
 * stores them under.
 */
using ALVETRA.Xamarin.iOS;
using SytaRio.Core;

namespace SytaRio.iOS
{
    public class SettingsService : iOSSettingsService<AppSettings>
    {
        protected override AppSettings CreateAppSettings()
        {
            return AppSettings.Default();
        }

        protected override string AppSettingsKey => "settings";
    }
}
