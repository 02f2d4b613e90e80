using System.Collections.Generic;

namespace SytaRio.Core.Entities
{
    /// <summary>
    /// Every route serving a stop, with the directions through it.
    /// </summary>
    public class StopArrivals
    {
        public string StopId { get; set; }
        public Stop Stop { get; set; }
        public List<FullRouteInfo> Routes { get; set; }
    }
}
