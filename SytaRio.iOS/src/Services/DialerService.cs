using ALVETRA.Xamarin.Core.Services.Interfaces;
using Foundation;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Calls the number through the phone app.
    /// </summary>
    public class DialerService : IDialerService
    {
        public void Call(string number, string title = null)
        {
            UIApplication.SharedApplication.OpenUrl(new NSUrl(string.Format("tel:{0}", number)));
        }
    }
}
