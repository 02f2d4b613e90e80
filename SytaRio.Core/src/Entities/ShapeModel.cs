/*
 * Holds the list of points that draws one direction variant's shape.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SytaRio.Core.Entities
{
    public class ShapeModel
    {
        public string DirectionVariantID { get; set; }
        public List<Point> Points { get; set; }
    }
}
