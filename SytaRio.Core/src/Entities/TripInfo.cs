/*
 * Data holder for one trip: its angle and cardinal direction, service date, trip, shape and stop
 * list.
 */
namespace SytaRio.Core.Entities
{
	using System;
	using System.Collections.Generic;

	public class TripInfo
	{
		public double Angle { get; set; }

		public string TripId { get; set; }

		public string CardinalDirection { get; set; }

		public DateTime ServiceDate { get; set; }

		public Trip Trip { get; set; }

		public ShapeModel Shape { get; set; }

		public List<OnStop> Stops { get; set; }
	}
}
