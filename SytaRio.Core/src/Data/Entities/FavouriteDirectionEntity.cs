/*
 * Stored record pairing a route id with a direction id.
 */
namespace SytaRio.Core.Data.Entities
{
    public class FavouriteDirectionEntity : BaseEntity
	{
		public FavouriteDirectionEntity()
		{
		}

		public string RouteId { get; set; }
		public string DirectionId { get; set; }
	}
}
