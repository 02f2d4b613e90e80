/*
 * Combines one trip with its service date, its shape, its list of stop visits and a heading;
 * TripId and Angle repeat values that the nested Trip also holds.
 */
using System;
using System.Collections.Generic;
using SytaRio.Core.Entities;
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class TripExample
    {
        public TripExample()
        {
        }

        public double Angle { get; set; }
        public string CardinalDirection { get; set; }
        public DateTime ServiceDate { get; set; }
        public ShapeModel Shape { get; set; }
        public List<OnStop> Stops { get; set; }
        public Trip Trip { get; set; }
        public string TripId { get; set; }
    }
}
