namespace SytaRio.Core
{
    /// <summary>
    /// One row of a route's schedule list: either a service-days header or a direction that runs
    /// on those days.
    /// </summary>
    public class RouteInfoItem
    {
        /// <summary>
        /// A header row naming the service days.
        /// </summary>
        public RouteInfoItem(string serviceDays)
        {
            Name = serviceDays;
            ServiceDays = serviceDays;
        }

        /// <summary>
        /// A direction row, shown under the header of its service days.
        /// </summary>
        public RouteInfoItem(string name, string directionId, string directionVariantId, string cardinalDirection, string serviceId, string serviceDays)
        {
            Name = name;
            DirectionId = directionId;
            DirectionVariantId = directionVariantId;
            CardinalDirection = cardinalDirection;
            ServiceId = serviceId;
            ServiceDays = serviceDays;
            IsDirection = true;
        }

        public string Name { get; }
        public bool IsDirection { get; }
        public string DirectionId { get; }
        public string DirectionVariantId { get; }
        public string CardinalDirection { get; }
        public string ServiceId { get; }
        public string ServiceDays { get; }
    }
}
