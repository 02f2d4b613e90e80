/*
 * Per-provider lists of service items; ZipCars reuses the rental-car item type instead of its own.
 */
using System.Collections.Generic;

namespace SytaRio.Core.Entities
{
	public class ServiceItems
	{
		public List<Car2GoItem> CarsToGo { get; set; }
		public List<RentalCarItem> RentalCars { get; set; }
		public List<RentalCarItem> ZipCars { get; set; }
		public List<CapitalBikeItem> Bicycles { get; set; }
	}
}
