/*
 * Data holder for vehicles on a direction at a service date, with an offset and headways. Headways
 * is an untyped object list.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class CurrentVehiclesOnDirection
    {
        public CurrentVehiclesOnDirection()
        {
        }

        public List<Object> Headways { get; set; }
        public Int32 Offset { get; set; }
        public DateTime ServiceDate { get; set; }
        public List<Vehicle> Vehicles { get; set; }
    }
}
