/*
 * Plugs iOS into AppStateService<AppState> with storage hooks where loading yields null for every
 * key and saving keeps nothing.
 */
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Common;

namespace SytaRio.iOS
{
    public class iOSAppStateService : AppStateService<AppState>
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
