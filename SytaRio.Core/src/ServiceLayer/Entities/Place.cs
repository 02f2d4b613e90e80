/*
 * A named place with an address, a latitude and longitude, and a distance stored as a plain
 * number.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Place
    {
        public Place()
        {
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Distance { get; set; }
    }
}
