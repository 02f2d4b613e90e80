namespace SytaRio.Core
{
    /// <summary>
    /// Trip routing, handed to the home screen and the trip request.
    /// </summary>
    public interface IRoutingService
    {
    }

    public class RoutingService : IRoutingService
    {
    }
}
