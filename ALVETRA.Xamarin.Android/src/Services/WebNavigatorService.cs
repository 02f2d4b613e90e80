/*
 * Opens a URL in whichever app handles it, starting from the current activity and adding an http
 * scheme when the text has none; without an activity nothing opens and the task completes at once.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace ALVETRA.Xamarin.Android.Services
{
    public class WebNavigatorService : IWebNavigatorService
    {
        public Task Navigate(string url, string title = null)
        {
            if (ActivityContext.Current == null)
                return Task.CompletedTask;

            if (!url.StartsWith("https://") && !url.StartsWith("http://"))
                url = string.Format("http://{0}", url);

            var uri = Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            ActivityContext.Current.StartActivity(intent);
            return Task.CompletedTask;
        }
    }
}
