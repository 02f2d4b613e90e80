/*
 * Contract for refreshing the user's location asynchronously and exposing the last known
 * LocationData.
 */
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Entities;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface ILocationService
    {
        Task UpdateCurrentUserLocation();

        LocationData LastKnownUserLocation { get; }
    }
}
