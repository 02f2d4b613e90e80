/*
 * Car-share service item that adds exterior, fuel and interior descriptions as text.
 */
using SytaRio.Core.Entities;

namespace SytaRio.Core.Entities
{
	public class Car2GoItem : ServiceItem
	{
		public string Exterior { get; set; }

		public string Fuel { get; set; }

		public string Interior { get; set; }
	}
}
