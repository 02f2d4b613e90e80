/*
 * Collects search results of three kinds: places, routes and stops.
 */
using System.Collections.Generic;

namespace SytaRio.Core.Entities
{
    public class SearchResult
    {
        public List<Place> Places { get; set; }
        public List<Route> Routes { get; set; }
        public List<Stop> Stops { get; set; }
    }
}
