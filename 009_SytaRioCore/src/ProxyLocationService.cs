using Cirrious.MvvmCross.Plugins.Location;

namespace SytaRio.Core
{
    public class ProxyLocationService : ILocationService
    {
        public ProxyLocationService()
        {
        }

        /// <summary>
        /// Set by whoever owns this proxy; null until then.
        /// </summary>
        public MvxCoordinates CurrentLocation
        {
            get;
            set;
        }
    }
}
