/*
 * Data holder for one variant of a direction: cardinal direction, variant id, distance, route
 * name, shape and a list of stops.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class DirectionVariant
    {
        public DirectionVariant()
        {
        }

        public String CardinalDirection { get; set; }
        public String DirectionVariantId { get; set; }
        public Double Distance { get; set; }
        public String RouteName { get; set; }
        public ShapeModel Shape { get; set; }
        public List<OnStop> Stops { get; set; }
    }
}
