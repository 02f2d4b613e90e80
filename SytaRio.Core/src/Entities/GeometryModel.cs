/*
 * Wraps a result's location in a nested geometry object.
 */
namespace SytaRio.Core.Entities
{
    public class GeometryModel
    {
        public LocationModel location { get; set; }
    }
}
