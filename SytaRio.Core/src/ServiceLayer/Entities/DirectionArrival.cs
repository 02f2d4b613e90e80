/*
 * Data holder grouping arrivals under one direction id and its cardinal label.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
	public class DirectionArrival
	{
        public DirectionArrival()
		{
		}

		public List<Arrival> Arrivals { get; set; }
        public String Cardinal { get; set; }
        public String DirectionId { get; set; }
	}
}
