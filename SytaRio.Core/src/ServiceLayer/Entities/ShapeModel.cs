/*
 * A shape for one direction variant, given as a list of points in list order.
 */
using System.Collections.Generic;
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class ShapeModel
    {
        public ShapeModel()
        {
        }

        public string DirectionVariantID { get; set; }
        public List<Point> Points { get; set; }
    }
}
