/*
 * Holds a latitude and longitude pair under lowercase property names.
 */
namespace SytaRio.Core.Entities;

public class LocationModel
{
    public double lat { get; set; }
    public double lng { get; set; }
}
