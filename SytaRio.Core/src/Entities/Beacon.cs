/*
 * Holds a beacon's description together with its identifiers under three beacon schemes, each kept
 * as text.
 */
namespace SytaRio.Core.Entities
{
    public class Beacon
    {
        public string Desc { get; set; }

        public string SBeaconId { get; set; }
        public string IBeaconMajorMinor { get; set; }
        public string EddystoneInstanceId { get; set; }
    }
}
