/*
 * Describes a transit route: its ids, short and long names, color, owning organisation and
 * sub-agency, its list of direction variants, and one middle-stop coordinate pair.
 */
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Route
    {
        public Route()
        {
        }

        public List<DirectionVariantSimple> DirectionVariants { get; set; }
        public string LongName { get; set; }
        public string OrgAbbr { get; set; }
        public string OrgId { get; set; }
        public string OrgName { get; set; }
        public string RouteColor { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }

        /// <summary>
        /// 2 is train, 3 is bus
        /// </summary>
        public string RouteType { get; set; }
        /// <summary>
        /// Typed as object, so callers must check its runtime type before treating it as text.
        /// </summary>
        public object SubAgencyAbbr { get; set; }
        public string SubAgencyId { get; set; }

        /// <summary>
        /// A single coordinate pair; nothing here computes it from, or checks it against, the
        /// route's stops.
        /// </summary>
        public double MiddleStopLat { get; set; }
        public double MiddleStopLon { get; set; }
    }
}
