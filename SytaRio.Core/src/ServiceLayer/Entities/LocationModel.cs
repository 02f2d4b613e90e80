/*
 * A latitude and longitude pair, with the lowercase property names lat and lng.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class LocationModel
    {
        public LocationModel()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
