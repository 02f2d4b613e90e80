namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IPlatformService
    {
        string AppVersion { get; }

        string AppName { get; }

        string BuildNumber { get; }

        /// <summary>
        /// Opens the url outside the app.
        /// </summary>
        void LaunchUrl(string url);

        /// <summary>
        /// Lets the screen lock itself when idle (true) or keeps it on (false).
        /// </summary>
        void SetScreenLockIsEnabled(bool isEnabled);
    }
}
