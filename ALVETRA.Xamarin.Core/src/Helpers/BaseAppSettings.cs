namespace ALVETRA.Xamarin.Core.Helpers
{
    /// <summary>
    /// Root of the persisted app settings; apps derive their own settings from it.
    /// </summary>
    public class BaseAppSettings
    {
        /// <summary>
        /// Signed-in user, saved only while authenticated.
        /// </summary>
        public UserContext UserContext { get; set; }

        public string CurrentEnvironment { get; set; }
    }
}
