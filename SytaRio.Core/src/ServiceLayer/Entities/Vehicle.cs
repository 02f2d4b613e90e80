/*
 * A live vehicle report: position, heading, distance along its trip, standing and test flags,
 * owning organisation, UTC report time and the trip it serves.
 */
using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Vehicle
    {
        public Vehicle()
        {
        }

        public double? Angle { get; set; }
        /// <summary>
        /// Turns the nullable Angle into a value that is never null: null gives 0, values strictly
        /// between 180 and 360 drop by 180 (270 gives 90), negative values rise by 180 (-30 gives
        /// 150), and anything else, such as 180, 360 or 400, passes through unchanged.
        /// </summary>
        public double SafeAngle
        {
            get
            {
                if (Angle == null)
                    return 0;

                return Angle.Value > 180 && Angle.Value < 360 ? Angle.Value - 180 : Angle.Value < 0 ? Angle.Value + 180 : Angle.Value;
            }
        }
        public string Cardinal { get; set; }

        /// <summary>
        /// Typed as object, like both headway fields, so its runtime type must be checked before
        /// use.
        /// </summary>
        public object DeviceId { get; set; }
        public double DistanceFromStart { get; set; }

        public object HeadwayNext { get; set; }

        public object HeadwayPrev { get; set; }

        /// <summary>
        /// Boolean determining if the bus is currently stopping at a stop point
        /// </summary>
        public bool? IsStanding { get; set; }
        public bool IsTest { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }

        /// <summary>
        /// The transit service the vehicle belongs too
        /// </summary>
        public string OrgId { get; set; }
        public DateTime ReportDateUtc { get; set; }
        public Trip Trip { get; set; }
        public string VehicleId { get; set; }
    }
}
