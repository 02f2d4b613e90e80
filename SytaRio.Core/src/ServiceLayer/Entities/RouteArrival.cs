/*
 * Groups the arrivals for one route by direction, together with the route's ids, short and long
 * names, organisation, and a flag for whether alerts exist.
 */
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class RouteArrival
    {
        public RouteArrival()
        {
        }

        public List<DirectionArrival> DirectionArrivals { get; set; }
        public string OrgAbbr { get; set; }
        public string OrgId { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }
        public string RouteNameLong { get; set; }
        public bool HasAlerts { get; set; }
    }
}
