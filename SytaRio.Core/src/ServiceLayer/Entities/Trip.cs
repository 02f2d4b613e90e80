/*
 * Describes one scheduled trip: its route, direction, variant, shape and service ids, its headsign
 * and last stop name, its heading as an angle and as cardinal text, its delay and realtime flag,
 * and its UTC start and end times.
 */
using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Trip
    {
        public Trip()
        {
        }

        public double Angle { get; set; }
        public string CardinalDirection { get; set; }
        /// <summary>
        /// A plain int, so a missing delay reads as zero; unlike OnStop.DelaySeconds, it cannot be
        /// null.
        /// </summary>
        public int DelaySeconds { get; set; }
        public string DirectionId { get; set; }
        public string DirectionVariantId { get; set; }
        public string Headsign { get; set; }
        public bool IsRealTime { get; set; }
        public string LastStopName { get; set; }
        public int Offset { get; set; }
        public string OrgId { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }

        /// <summary>
        /// 2 is train, 3 is bus
        /// </summary>
        public string RouteType { get; set; }
        public string ServiceId { get; set; }
        public string ShapeId { get; set; }
        /// <summary>
        /// Typed as object, as on Route, so its runtime type must be checked before use.
        /// </summary>
        public object SubAgencyAbbr { get; set; }
        public string SubAgencyId { get; set; }
        public DateTime TripEndTimeUtc { get; set; }
        public string TripId { get; set; }
        public DateTime TripStartTimeUtc { get; set; }
    }
}
