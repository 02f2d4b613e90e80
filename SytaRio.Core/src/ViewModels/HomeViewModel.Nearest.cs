using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels
{
    public partial class HomeViewModel
    {
        /// <summary>
        /// The arrival at the stop nearest to the user; of several at that stop, the first in the
        /// list. Null when no arrival has a stop.
        /// </summary>
        private static Arrival NearestArrivalTime(List<Arrival> arrivals, Coordinates userLocation)
        {
            return arrivals?
                .Where(a => a.NextStop != null)
                .OrderBy(a => userLocation.DistanceTo(new Coordinates { Latitude = a.NextStop.Lat, Longitude = a.NextStop.Lon }))
                .FirstOrDefault();
        }
    }
}
