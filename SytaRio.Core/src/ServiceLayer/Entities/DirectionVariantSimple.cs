/*
 * Lighter data holder for a direction variant: ids, cardinal direction, angle, distance in miles
 * and the from and to stop names.
 */
using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class DirectionVariantSimple
    {
        public DirectionVariantSimple()
        {
        }

        public Double Angle { get; set; }
        public String CardinalDirection { get; set; }
        public String DirectionId { get; set; }
        public String DirectionVariantId { get; set; }
        public Double DistanceMiles { get; set; }
        public String FromStopName { get; set; }
        public String ToStopName { get; set; }
    }
}
