/*
 * Implements ILocationService by returning whatever location was last assigned; null until set.
 */
namespace SytaRio.Core
{
    public class ProxyLocationService : ILocationService
    {
        public ProxyLocationService()
        {
        }

        public Coordinates CurrentLocation
        {
            get;
            set;
        }
    }
}
