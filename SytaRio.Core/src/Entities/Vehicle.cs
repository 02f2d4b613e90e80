/*
 * Carries a vehicle's last reported position, state and trip, and normalizes its heading for the
 * map arrow.
 */
using System;

namespace SytaRio.Core.Entities;

public class Vehicle
{
    public double? Angle { get; set; }
    public string Cardinal { get; set; }
    public object DeviceId { get; set; }
    public double DistanceFromStart { get; set; }
    public object HeadwayNext { get; set; }
    public object HeadwayPrev { get; set; }
    public bool? IsStanding { get; set; }
    public bool IsTest { get; set; }
    public double Lat { get; set; }
    public double Lon { get; set; }
    public string OrgId { get; set; }
    public DateTime ReportDateUtc { get; set; }
    public Trip Trip { get; set; }
    public string VehicleId { get; set; }

    /// <summary>
    /// Returns the arrow icon angle to be displayed on the map
    /// </summary>
    public double MapAngle
    {
        get
        {
            // Headings strictly between 180 and 360 are folded back by 180, then 90 is subtracted:
            // 270 gives 0, 45 gives -45, 180 gives 90 and 360 gives 270.
            double safeAngle = this.SafeAngle;
            if (safeAngle > 180 && safeAngle < 360)
                safeAngle -= 180;

            return safeAngle - 90;
        }
    }

    /// <summary>
    /// Returns vehicle angle converted to 0 - 360 dergees digit
    /// </summary>
    public double SafeAngle 
    { 
        get
        {
            // A missing heading counts as 0. A single 360 is added to a negative heading or
            // subtracted from one above 360, so -90 gives 270 and 400 gives 40.
            if (!this.Angle.HasValue)
                return 0;

            if (this.Angle.Value < 0)
                return 360 + this.Angle.Value;

            if (this.Angle.Value > 360)
                return this.Angle.Value - 360;

            return this.Angle.Value;
        }
    }
}
