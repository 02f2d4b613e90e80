/*
 * Map view settings extended with a flag for following the user and a free-text reason. The
 * parameterless constructor leaves them false and null.
 */
using ALVETRA.Xamarin.Core.Entities;
using System.Text.Json.Serialization;

namespace SytaRio.Core
{
    public class MapCameraPosition : MapViewSettings
    {
        public bool FollowUserOnMap { get; set; }
        public string? Reason { get; set; }

        public MapCameraPosition()
        {
        }
        public MapCameraPosition(Coordinates center, double zoom, bool followUserOnMap, string? reason) : base(center, zoom)
        {
            FollowUserOnMap = followUserOnMap;
            Reason = reason;
        }
    }
}
