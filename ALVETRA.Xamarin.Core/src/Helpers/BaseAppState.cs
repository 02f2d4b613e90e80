namespace ALVETRA.Xamarin.Core.Helpers
{
    /// <summary>
    /// Root of the persisted app state; apps derive their own state from it.
    /// </summary>
    public class BaseAppState
    {
    }
}
