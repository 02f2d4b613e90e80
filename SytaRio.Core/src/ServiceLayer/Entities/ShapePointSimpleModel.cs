/*
 * A bare latitude and longitude pair, used as one point of a journey leg's shape.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class ShapePointSimpleModel
    {
        public ShapePointSimpleModel()
        {
        }

        public double Lat { get; set; }
        public double Lon { get; set; }
    }
}
