using ALVETRA.Xamarin.Core.Helpers;
using SytaRio.Core.Entities;

namespace SytaRio.Core.Common
{
    /// <summary>
    /// What the rider is looking at in this session. Fields, so view models can pass them by ref
    /// to SetProperty.
    /// </summary>
    public class AppState : BaseAppState
    {
        public Coordinates UserLocation;
        public Stop SelectedStop;
        public Agency Agency;
        public MapViewSettings CurrentMapView;
    }
}
