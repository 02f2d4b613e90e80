using System.Threading.Tasks;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IClipboardService
    {
        /// <summary>
        /// Puts the text on the device's clipboard.
        /// </summary>
        Task CopyText(string text);
    }
}
