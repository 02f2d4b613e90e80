/*
 * Service item kinds, each pinned to an explicit numeric value.
 */
namespace SytaRio.Core.Entities
{

	public enum ServiceItemType
	{
		CapitalBike = 0,
		Car2Go = 1,
		Hertz = 2,
		ZipCars = 3
	}
}
