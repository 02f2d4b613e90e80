/*
 * A rental-car location as a service item, adding landmark, location text and vendor strings.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class RentalCarItem : ServiceItem
    {
        public RentalCarItem()
        {
        }

        public string Landmark { get; set; }

        public string LocationText { get; set; }

        public string Vendor { get; set; }
    }
}
