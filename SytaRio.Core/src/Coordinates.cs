namespace SytaRio.Core
{
    /// <summary>
    /// A position; the optional fields are null when the source gives none.
    /// </summary>
    public class Coordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
        public double? Altitude { get; set; }
        public double? AltitudeAccuracy { get; set; }

        /// <summary>
        /// Distance in meters to another point, as if both were on a flat map (the same
        /// approximation the Android map helper uses).
        /// </summary>
        public double DistanceTo(Coordinates to)
        {
            double latitudeCorrector = 1 - (Latitude * to.Latitude / 6565.6127);
            double latitudeDistance = 69.0965993217 * (to.Latitude - Latitude);
            double longitudeDistance = 69.0965993217 * (to.Longitude - Longitude) * latitudeCorrector;

            return System.Math.Sqrt((latitudeDistance * latitudeDistance) + (longitudeDistance * longitudeDistance)) * 1609.340;
        }
    }
}
