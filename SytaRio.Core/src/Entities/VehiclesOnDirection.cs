/*
 * Groups the vehicles on one direction with its service date, an offset and headway entries.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.Entities
{
    public class VehiclesOnDirection
    {
        public int Offset { get; set; }
        public DateTime ServiceDate { get; set; }
        public List<object> Headways { get; set; }
        public List<Vehicle> Vehicles { get; set; }
    }
}
