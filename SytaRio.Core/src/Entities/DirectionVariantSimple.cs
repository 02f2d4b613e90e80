/*
 * Summarizes one direction variant for listings: identifiers, name, cardinal direction, angle and
 * distance.
 */
namespace SytaRio.Core.Entities;

public class DirectionVariantSimple
{
    public double Angle { get; set; }
    public string CardinalDirection { get; set; }
    public string DirectionId { get; set; }
    public string DirectionVariantId { get; set; }
    public string DirectionVariantName { get; set; }
    public double DistanceMiles { get; set; }
}
