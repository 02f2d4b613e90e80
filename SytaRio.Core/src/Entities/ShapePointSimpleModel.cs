namespace SytaRio.Core.Entities
{
    /// <summary>
    /// A plain coordinate of a leg shape.
    /// </summary>
    public class ShapePointSimpleModel
    {
        /// <summary>
        /// Latitude
        /// </summary>
        public double Lat { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        public double Lon { get; set; }
    }
}
