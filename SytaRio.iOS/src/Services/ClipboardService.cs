using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Puts the text on the general pasteboard.
    /// </summary>
    public class ClipboardService : IClipboardService
    {
        public Task CopyText(string text)
        {
            UIPasteboard.General.String = text;
            return Task.CompletedTask;
        }
    }
}
