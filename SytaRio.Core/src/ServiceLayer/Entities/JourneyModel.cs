/*
 * Data holder for an itinerary: its id, creation time, UTC start and end, legs, a local time
 * offset as an integer and an untyped data key.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class JourneyModel
    {
        public JourneyModel()
        {
        }

        public DateTime Created { get; set; }
        public Object DataKey { get; set; }
        public DateTime EndTimeUTC { get; set; }
        public String ItineraryId { get; set; }
        public List<JourneyLegModel> Legs { get; set; }
        public Int32 LocalTimeOffset { get; set; }
        public DateTime StartTimeUTC { get; set; }
    }
}
