namespace SytaRio.Core
{
    /// <summary>
    /// Centre and zoom of a map view, saved so the map reopens where it was left.
    /// </summary>
    public class MapViewSettings
    {
        public MapViewSettings()
        {
        }

        public MapViewSettings(Coordinates center, double zoom)
        {
            Center = center;
            Zoom = zoom;
        }

        public Coordinates Center { get; set; }
        public double Zoom { get; set; }

        public double Latitude => Center?.Latitude ?? 0;
        public double Longitude => Center?.Longitude ?? 0;
    }
}
