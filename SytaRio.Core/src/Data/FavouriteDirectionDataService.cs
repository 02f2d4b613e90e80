/*
 * Stores favourite direction records. The constructor creates the table after the base constructor
 * has opened the connection.
 */
using SQLite;
using SytaRio.Core.Data;
using SytaRio.Core.Data.Entities;

namespace SytaRio.Core.Data
{
	public class FavouriteDirectionDataService : BaseDataService<FavouriteDirectionEntity>, IFavouriteDirectionDataService
	{
        public FavouriteDirectionDataService(ISQLiteConnectionFactory factory)
		  : base(factory)
		{
			_connection.CreateTable<FavouriteDirectionEntity>();
		}
	}
}
