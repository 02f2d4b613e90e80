/*
 * Contract for loading and saving an app state object of a BaseAppState subtype, plus generic get
 * and set by string key, each in sync and Task-returning forms.
 */
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Helpers;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IAppStateService<T> where T : BaseAppState
    {
        T AppState { get; }

        void Load();

        void Save();

        void SetAppState<TEntity>(string key, TEntity appState);

        Task SetAppStateAsync<TEntity>(string key, TEntity appState);

        TEntity GetAppState<TEntity>(string key);

        Task<TEntity> GetAppStateAsync<TEntity>(string key);
    }
}
