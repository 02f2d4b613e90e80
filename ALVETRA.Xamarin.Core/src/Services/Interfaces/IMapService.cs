/*
 * Contract for opening a map at a given LocationData position.
 */
using ALVETRA.Xamarin.Core.Entities;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IMapService
    {
        void ActivateAtLocation(LocationData location);
    }
}
