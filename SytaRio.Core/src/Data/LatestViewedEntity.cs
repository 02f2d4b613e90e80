/*
 * Stored record of a route id with a UTC timestamp.
 */
using System;

namespace SytaRio.Core.Data
{
    public class LatestViewedEntity : BaseEntity
    {
		public LatestViewedEntity()
		{
		}

		public string RouteId { get; set; }
		public DateTime DateUtc { get; set; }
	}
}
