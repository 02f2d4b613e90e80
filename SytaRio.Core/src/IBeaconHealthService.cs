namespace SytaRio.Core;

/// <summary>
/// Contract for a beacon health monitor. Start begins monitoring.
/// </summary>
public interface IBeaconHealthService
{
    /// <summary>
    /// Starts monitoring beacon health.
    /// </summary>
    void Start();
}
