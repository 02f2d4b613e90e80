/*
 * Pairs a service identifier with the weekday calendar on which it runs.
 */
namespace SytaRio.Core.Entities;

public class Service
{
    public string ServiceId { get; set; }
    public Calendar Calendar { get; set; }
}
