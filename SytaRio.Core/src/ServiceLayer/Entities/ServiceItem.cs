/*
 * Base for located service entries, holding an address, name, coordinates and type, with virtual
 * Title and SubTitle that default to Name and Address.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class ServiceItem
    {
        public ServiceItem()
        {
        }

        public string Address { get; set; }

        public string Name { get; set; }

        public double Lat { get; set; }

        public double Lon { get; set; }

        public ServiceItemType Type { get; set; }

        /// <summary>
        /// Subclasses override this for display; the bike-share item returns Address here instead
        /// of Name.
        /// </summary>
        public virtual string Title
        {
            get { return Name; }
        }

        public virtual string SubTitle
        {
            get { return Address; }
        }
    }
}
