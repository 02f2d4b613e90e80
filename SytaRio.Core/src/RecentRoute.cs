/*
 * Records a route's identifier and name with a UTC timestamp.
 */
using System;

namespace SytaRio.Core
{
    public class RecentRoute
    {
        public string RouteId { get; set; }


        public string RouteName { get; set; }


        public DateTime DateUtc { get; set; }
    }
}
