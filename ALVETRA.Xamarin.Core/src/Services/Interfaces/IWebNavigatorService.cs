/*
 * Contract for navigating to a URL asynchronously, with an optional title.
 */
using System.Threading.Tasks;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IWebNavigatorService
    {
        Task Navigate(string url, string title = null);
    }
}
