/*
 * Data holder for one arrival at a stop: route and direction ids and names, headsign, destination,
 * trip id and service date, with the stop timing nested in OnStop. Distance to the user is a whole
 * number of miles, and SubAgencyAbbr is typed as object.
 */
using System;
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Arrival
    {
        public Arrival()
        {
        }

        public String Cardinal { get; set; }
        public String DestinationName { get; set; }
        public String DirectionId { get; set; }
        public String DirectionVariantId { get; set; }
        public Int32 DistanceToUser_Miles { get; set; }
        public String Headsign { get; set; }
        public Int32 Offset { get; set; }
        public OnStop OnStop { get; set; }
        public String OrgAbbr { get; set; }
        public String OrgId { get; set; }
        public String RouteId { get; set; }
        public String RouteName { get; set; }
        public String RouteType { get; set; }
        public DateTime ServiceDate { get; set; }
        public Object SubAgencyAbbr { get; set; }
        public String SubAgencyId { get; set; }
        public String TripId { get; set; }
    }
}
