/*
 * A car-share vehicle as a service item, adding exterior, fuel and interior text to the shared
 * location fields.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Car2GoItem : ServiceItem
    {
        public Car2GoItem()
        {
        }

        public string Exterior { get; set; }

        public string Fuel { get; set; }

        public string Interior { get; set; }
    }
}
