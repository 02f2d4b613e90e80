/*
 * A point on a shape with coordinates, a UTC scheduled time, and a flag that marks stop locations.
 */
using System;
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Point
    {
        public Point()
        {
        }

        public bool IsStopLocation { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public DateTime ScheduledTimeUtc { get; set; }
    }
}
