/*
 * A mutable latitude and longitude pair; the parameterless constructor leaves both at 0, and the
 * setters can change either later.
 */
namespace SytaRio.Core
{
    /// <summary>
    /// A latitude and longitude pair.
    /// </summary>
    public class GeoPoint
    {
        public GeoPoint()
        {
        }

        public GeoPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
