/*
 * Serializable battery readings, keyed by beacon id, each with its UTC update time.
 */
namespace SytaRio.Core
{
    public class BeaconHealthInfo
    {
        public Dictionary<string, BeaconHealth>? HealthInfo { get; set; }
    }
    public class BeaconHealth
    {
        public string? SBeaconId { get; set; }
        public float Battery { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
