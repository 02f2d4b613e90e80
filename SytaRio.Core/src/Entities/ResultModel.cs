/*
 * Holds one address lookup result: formatted address, distance and geometry.
 */
namespace SytaRio.Core.Entities
{
    public class ResultModel
    {
        public double distance { get; set; }
        public string formatted_address { get; set; }

        public GeometryModel geometry { get; set; }
    }
}
