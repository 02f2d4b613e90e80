/*
 * A single result entry holding a distance, a formatted address string and a geometry object.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class ResultModel
    {
        public ResultModel()
        {
        }

        public double distance { get; set; }
        public string formatted_address { get; set; }
        public GeometryModel geometry { get; set; }
    }
}
