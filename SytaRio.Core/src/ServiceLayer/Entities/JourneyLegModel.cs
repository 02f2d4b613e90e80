/*
 * Holds one leg of a journey: the agency, route, direction and trip it runs on, start and end
 * times as UTC values and as preformatted local text, two stops, two coordinate pairs and an
 * optional list of shape points.
 */
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class JourneyLegModel
    {
        public JourneyLegModel()
        {
        }

        public string AgencyAbbr { get; set; }
        public string AgencyId { get; set; }
        public string AgencyName { get; set; }
        public System.DateTime Created { get; set; }
        /// <summary>
        /// Nullable, so a leg can carry no delay value at all, which is distinct from a delay of
        /// zero.
        /// </summary>
        public int? DelayFromScheduleInSeconds { get; set; }
        public string DirectionId { get; set; }
        public string DirectionNum { get; set; }
        public string DirectionVariantId { get; set; }
        public double Duration { get; set; }
        /// <summary>
        /// Stored as ready-made text next to EndTimeUTC; nothing in this class derives one from the
        /// other or keeps them in step.
        /// </summary>
        public string EndLocalTimeFormatted { get; set; }
        public System.DateTime EndTimeUTC { get; set; }
        public string Frequency { get; set; }
        public double Lat1 { get; set; }
        public double Lat2 { get; set; }
        public double Length { get; set; }
        public double Lon1 { get; set; }
        public double Lon2 { get; set; }
        /// <summary>
        /// A plain integer position; nothing here checks that it is unique or contiguous among
        /// legs.
        /// </summary>
        public int Ordinal { get; set; }
        public string RouteDestinationName { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }
        /// <summary>
        /// Uses the bare latitude and longitude point type, and may be null when no shape was set.
        /// </summary>
        public List<ShapePointSimpleModel> Shape { get; set; }
        public string StartLocalTimeFormatted { get; set; }
        public System.DateTime StartTimeUTC { get; set; }
        public string Stop1EntranceName { get; set; }
        public string Stop1ID { get; set; }
        public string Stop1Name { get; set; }
        public string Stop2EntranceName { get; set; }
        public string Stop2ID { get; set; }
        public string Stop2Name { get; set; }
        public string TransportType { get; set; }
        public string TripHeadsign { get; set; }
        public string TripId { get; set; }
    }
}
