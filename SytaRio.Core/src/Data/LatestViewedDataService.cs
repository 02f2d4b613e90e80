/*
 * Stores latest-viewed records, creating the table once the base constructor has opened the
 * connection.
 */
using SQLite;
using SytaRio.Core.Data;

namespace SytaRio.Core.Data
{
	public class LatestViewedDataService : BaseDataService<LatestViewedEntity>, ILatestViewedDataService
	{
		public LatestViewedDataService(ISQLiteConnectionFactory factory)
			: base(factory)
		{
			_connection.CreateTable<LatestViewedEntity>();
		}
	}
}
