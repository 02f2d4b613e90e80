/*
 * Keeps one app-state object of type T as JSON under the key "appStateKey", while subclasses
 * supply the raw reading and writing of JSON strings. The AppState getter loads lazily on first
 * read. Load replaces the in-memory object with the stored one, or with a fresh T when nothing
 * usable is stored, and Save writes the current object back through SetAppState. Every read and
 * write runs under one static lock, and the async variants run the same code on the thread pool.
 */
namespace ALVETRA.Xamarin.Core.Services
{
    using System;
    using System.Threading.Tasks;
    using MvvmCross;
    using Entities;
    using Helpers;
    using Interfaces;
    using Newtonsoft.Json;

    public abstract class AppStateService<T> : IAppStateService<T> where T : BaseAppState, new()
    {
        /// <summary>
        /// Static fields are per closed generic type, so instances with the same T share this lock,
        /// while those with a different T do not.
        /// </summary>
        private static readonly object Lock = new object();
        private bool _stateLoaded;
        private string _appStateKey = "appStateKey";
        private readonly IAnalyticsService _analyticsService;
        private T _appState;

        protected AppStateService()
        {
            _analyticsService = Mvx.IoCProvider.Resolve<IAnalyticsService>();
            // The placeholder is never returned before loading, because the getter calls Load
            // first.
            _appState = new T();
        }

        protected string AppStateKey
        {
            get
            {
                return _appStateKey;
            }
        }

        public T AppState
        {
            get
            {
                if (!_stateLoaded)
                {
                    Load();
                }

                return _appState;
            }
        }

        protected abstract string LoadAppStateJson(string key);
        
        protected abstract void SaveAppStateJson(string key, string appStateJson);

        public void Load()
        {
            lock (Lock)
            {
                var userAppState = GetAppState<T>(AppStateKey);
                // Null stands for a missing, empty or unparseable stored value, and all three give
                // a fresh T.
                _appState = userAppState ?? new T();
                _stateLoaded = true;
            }
        }

        public void Save()
        {
            lock (Lock)
            {
                // Reading AppState here loads the stored state first if needed, so saving before
                // any read writes that state back rather than the blank constructor instance. The
                // nested lock taken by Load is re-entrant, so this does not deadlock.
                SetAppState<T>(AppStateKey, AppState);
            }
        }

        public void SetAppState<TEntity>(string key, TEntity appState)
        {
            lock (Lock)
            {
                var appStateJson = string.Empty;
                try
                {
                    // If serializing fails nothing is saved, keeping the previously stored
                    // JSON.
                    appStateJson = JsonConvert.SerializeObject(appState);
                }
                catch (Exception ex)
                {
                    _analyticsService.TrackError(ex, string.Format("Error during serializing AppState [{0}]", key));
                    return;
                }
                SaveAppStateJson(key, appStateJson);
            }
        }

        public async Task SetAppStateAsync<TEntity>(string key, TEntity appState)
        {
            // The lock is taken on a pool thread, so the caller's thread does not block while
            // waiting for it.
            await Task.Run(() => SetAppState(key, appState));
        }

        public TEntity GetAppState<TEntity>(string key)
        {
            lock (Lock)
            {
                var entityJson = LoadAppStateJson(key);
                if (!string.IsNullOrEmpty(entityJson))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<TEntity>(entityJson);
                    }
                    catch (Exception ex)
                    {
                        // A parse error is reported and then falls through to the default value.
                        _analyticsService.TrackError(ex, string.Format("Error during parsing AppState [{0}]", key));
                    }
                }

                // Reference types give null here, and value types give their zero value.
                return default(TEntity);
            }
        }

        public async Task<TEntity> GetAppStateAsync<TEntity>(string key)
        {
            return await Task.Run(() => GetAppState<TEntity>(key));
        }
    }
}
