/*
 * Copies text onto the Android clipboard through the system ClipboardManager; the work is
 * synchronous, so a completed task is returned.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace ALVETRA.Xamarin.Android.Services
{
    /// <summary>
    /// Provide Android-specific implementation of <see cref="IClipboardService"/>.
    /// </summary>
    public class ClipboardService : IClipboardService
    {
        public Task CopyText(string text)
        {
            var clipboard = (ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService);
            // Setting PrimaryClip replaces the previous clip, and the new clip's label is left
            // empty.
            clipboard.PrimaryClip = ClipData.NewPlainText(string.Empty, text);
            return Task.CompletedTask;
        }
    }
}
