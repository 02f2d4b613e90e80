namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IWebNavigatorService
    {
        /// <summary>
        /// The title is optional and may be null.
        /// </summary>
        void Navigate(string url, string title = null);
    }
}
