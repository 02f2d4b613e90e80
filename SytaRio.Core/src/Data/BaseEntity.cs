/*
 * Base for stored entities: gives each row an auto-incremented integer primary key Id, which
 * BaseDataService uses for its by-id lookups and deletes.
 */
using SQLite;

namespace SytaRio.Core.Data
{
    public abstract class BaseEntity
    {
        protected BaseEntity()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}
