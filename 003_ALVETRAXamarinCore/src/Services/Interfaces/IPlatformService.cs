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
    }
}
