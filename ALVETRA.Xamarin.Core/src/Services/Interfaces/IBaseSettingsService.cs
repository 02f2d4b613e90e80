/*
 * Contract for loading and saving BaseAppSettings, plus generic get and set of single settings by
 * string key, each in sync and Task-returning forms.
 */
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Helpers;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IBaseSettingsService
    {
        BaseAppSettings BaseSettings { get; }

        void Load();

        void Save();

        void SetSetting<TEntity>(string key, TEntity setting);

        Task SetSettingAsync<TEntity>(string key, TEntity setting);

        TEntity GetSetting<TEntity>(string key);

        Task<TEntity> GetSettingAsync<TEntity>(string key);
    }
}
