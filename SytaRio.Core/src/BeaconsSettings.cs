/*
 * Settings holder for the iBeacon UUID string, which is null until it is set.
 */
namespace SytaRio.Core
{
    public class BeaconsSettings
    {
        public string? IBeaconUUID { get; set; }
    }
}
