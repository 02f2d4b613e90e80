/*
 * Data holder for a route with its directions, organization id, colour, short and long names, type
 * and service date. SubAgencyId is typed as object.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class FullRouteInfo
    {
        public FullRouteInfo()
        {
        }

        public List<Direction> Directions { get; set; }
        public String OrgId { get; set; }
        public String RouteColor { get; set; }
        public String RouteId { get; set; }
        public String RouteName { get; set; }
        public String RouteNameLong { get; set; }
        public DateTime ServiceDate { get; set; }
        public Object SubAgencyId { get; set; }
        public String Type { get; set; }
    }
}
