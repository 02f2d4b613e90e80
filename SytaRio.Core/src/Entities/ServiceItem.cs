/*
 * Base map item with coordinates and a type; Title and SubTitle default to Name and Address, and
 * subclasses may override them.
 */
using SytaRio.Core.Entities;

namespace SytaRio.Core.Entities
{
    public class ServiceItem
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public ServiceItemType Type { get; set; }

        public virtual string Title => Name;

        public virtual string SubTitle => Address;
    }
}
