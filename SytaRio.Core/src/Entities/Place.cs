/*
 * Describes a named place with its address, coordinates and a distance value, as listed among
 * search results next to routes and stops.
 */
namespace SytaRio.Core.Entities
{
    public class Place
    {
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Latitude
        /// </summary>
        public double Lat { get; set; }
        /// <summary>
        /// Longitude
        /// </summary>
        public double Lon { get; set; }
        public double Distance { get; set; }
    }
}
