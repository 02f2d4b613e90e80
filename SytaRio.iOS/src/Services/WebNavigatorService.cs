using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Foundation;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Opens pages in the browser; an address without a scheme is taken as http.
    /// </summary>
    public class WebNavigatorService : IWebNavigatorService
    {
        public Task Navigate(string url, string title = null)
        {
            if (!url.StartsWith("https://") && !url.StartsWith("http://"))
                url = string.Format("http://{0}", url);

            UIApplication.SharedApplication.OpenUrl(new NSUrl(url));
            return Task.CompletedTask;
        }
    }
}
