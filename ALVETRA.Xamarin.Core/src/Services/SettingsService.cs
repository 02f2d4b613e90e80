/*
 * Keeps one settings object of type T as JSON under a key set by a subclass, which also creates
 * the defaults and does the raw string reading and writing. Settings, and BaseSettings through it,
 * load lazily. Load takes the stored settings or fresh defaults and passes their saved user
 * context to UserContext.Current.Restore. Save first copies the current user context into the
 * settings, or clears it, and then serializes them. All access runs under one static lock per
 * closed generic type, and the async variants run on the thread pool.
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

    public abstract class SettingsService<T> : ISettingsService<T>, IBaseSettingsService where T : BaseAppSettings
    {
        private static readonly object Lock = new object();
        /// <summary>
        /// The field is protected, so a subclass can reset it to force a reload on the next read.
        /// </summary>
        protected bool _settingsLoaded;
        private readonly IAnalyticsService _analyticsService;
        private T _appSettings;

        protected SettingsService()
        {
            _analyticsService = Mvx.IoCProvider.Resolve<IAnalyticsService>();
            // CreateAppSettings is called from the base constructor, before the subclass
            // constructor body runs, so an override must not rely on fields that constructor sets.
            _appSettings = CreateAppSettings();
        }

        protected abstract T CreateAppSettings();

        protected abstract string AppSettingsKey { get; }

        public BaseAppSettings BaseSettings
        {
            get { return Settings; }
        }

        public T Settings
        {
            get
            {
                // The first read, also through BaseSettings, loads the stored settings, so edits
                // are made to the loaded instance and Save keeps them.
                if (!_settingsLoaded)
                {
                    Load();
                }

                return _appSettings;
            }
        }

        /// <summary>
        /// An override returning false makes Save always store a null user context.
        /// </summary>
        protected virtual bool IsSaveUserContext()
        {
            return true;
        }

        protected abstract string LoadSettingsJson(string key);
        
        protected abstract void SaveSettingsJson(string key, string settingsJson);

        public void Load()
        {
            lock (Lock)
            {
                var appSettings = GetSetting<T>(AppSettingsKey);
                // Null stands for a missing, empty or unparseable stored value, and all three give
                // fresh defaults.
                _appSettings = appSettings ?? CreateAppSettings();

                // This runs on every Load, including one that fell back to defaults.
                UserContext.Current.Restore(_appSettings.UserContext);

                _settingsLoaded = true;
            }
        }

        public void Save()
        {
            lock (Lock)
            {
                if (IsSaveUserContext())
                {
                    var settings = Settings;
                    // Only an authenticated context is stored, so saving while logged out writes a
                    // null user context.
                    settings.UserContext = UserContext.Current.IsAuthenticated ? UserContext.Current : null;
                }
                else
                {
                    var settings = Settings;
                    settings.UserContext = null;
                }

                // Reading Settings can trigger Load, which takes the same lock again. The lock is
                // re-entrant, so this does not deadlock.
                SetSetting<T>(AppSettingsKey, Settings);
            }
        }

        public void SetSetting<TEntity>(string key, TEntity setting)
        {
            lock (Lock)
            {
                var settingJson = string.Empty;
                try
                {
                    // If serializing fails nothing is saved, keeping the stored settings.
                    settingJson = JsonConvert.SerializeObject(setting);
                }
                catch (Exception ex)
                {
                    _analyticsService.TrackError(ex, string.Format("Error during serializing setting [{0}]", key));
                    return;
                }
                // Only a successfully serialized value reaches storage.
                SaveSettingsJson(key, settingJson);
            }
        }

        public async Task SetSettingAsync<TEntity>(string key, TEntity setting)
        {
            await Task.Run(() => SetSetting(key, setting));
        }

        public TEntity GetSetting<TEntity>(string key)
        {
            lock (Lock)
            {
                var settingJson = LoadSettingsJson(key);
                if (!string.IsNullOrEmpty(settingJson))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<TEntity>(settingJson);
                    }
                    catch (Exception ex)
                    {
                        // A parse error is reported and then falls through to the default value,
                        // null for reference types.
                        _analyticsService.TrackError(ex, string.Format("Error during parsing setting [{0}]", key));
                    }
                }

                return default(TEntity);
            }
        }

        public async Task<TEntity> GetSettingAsync<TEntity>(string key)
        {
            // GetSetting runs on a pool thread, so the caller does not block on the lock or the
            // storage read.
            return await Task.Run(() => GetSetting<TEntity>(key));
        }
    }
}
