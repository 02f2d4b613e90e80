/*
 * Extends IBaseSettingsService with a Settings property typed as a BaseAppSettings subtype.
 */
using ALVETRA.Xamarin.Core.Helpers;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface ISettingsService<T> : IBaseSettingsService where T : BaseAppSettings
    {
        T Settings { get; }
    }
}
