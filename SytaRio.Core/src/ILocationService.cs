namespace SytaRio.Core
{
    /// <summary>
    /// The location the app treats as the rider's current one.
    /// </summary>
    public interface ILocationService
    {
        Coordinates CurrentLocation { get; set; }
    }
}
