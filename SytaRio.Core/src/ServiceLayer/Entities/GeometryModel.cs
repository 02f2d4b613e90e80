/*
 * Data holder wrapping a single location; its property name is lower case.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class GeometryModel
    {
        public GeometryModel()
        {
        }

        public LocationModel location { get; set; }
    }
}
