/*
 * Bundles three kinds of search hits, places, routes and stops, each as its own list that may be
 * null.
 */
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class SearchResult
    {
        public SearchResult()
        {
        }

        public List<Place> Places { get; set; }
        public List<Route> Routes { get; set; }
        public List<Stop> Stops { get; set; }
    }
}
