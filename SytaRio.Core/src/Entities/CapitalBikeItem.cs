/*
 * Bike-dock service item whose title is its address and whose subtitle gives the bike count and
 * the empty-dock count.
 */
using SytaRio.Core.Entities;

namespace SytaRio.Core.Entities
{
	public class CapitalBikeItem : ServiceItem
	{
		public int NumberOfBikes { get; set; }

		public int NumberOfEmptyDocks { get; set; }

		public override string Title => Address;

		public override string SubTitle => $"Bikes Available: {NumberOfBikes}. Empty Slots: {NumberOfEmptyDocks}";
	}
}
