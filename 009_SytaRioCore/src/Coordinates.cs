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
    }
}
