/*
 * Groups the arrivals of one direction with its identifier and cardinal heading.
 */
using System.Collections.Generic;

namespace SytaRio.Core.Entities;

public class DirectionArrival
{
    public List<Arrival> Arrivals { get; set; }
    public string Cardinal { get; set; }
    public string DirectionId { get; set; }
}
