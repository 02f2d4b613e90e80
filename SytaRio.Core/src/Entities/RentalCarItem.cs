/*
 * Rental-car service item that adds landmark, location text and vendor strings.
 */
using SytaRio.Core.Entities;

namespace SytaRio.Core.Entities
{
	public class RentalCarItem : ServiceItem
	{
		public string Landmark { get; set; }

		public string LocationText { get; set; }

		public string Vendor { get; set; }
	}
}
