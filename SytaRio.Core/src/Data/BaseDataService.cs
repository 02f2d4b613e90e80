/*
 * Generic SQLite storage for entities derived from BaseEntity. Each service instance opens its own
 * connection to the shared database file in its constructor, and subclasses create their table
 * afterwards, so the table exists before any query runs. Every operation runs under the instance's
 * own lock, which serializes calls through one service but not across different services. Create,
 * Update and Delete report success as a positive affected-row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using SytaRio.Core.Common;

namespace SytaRio.Core.Data
{
    public abstract class BaseDataService<T> : IDataService<T> where T : BaseEntity, new()
    {
        /// <summary>
        /// Opened once in the constructor and kept for the life of the service. Subclass
        /// constructors use it to create their table.
        /// </summary>
        protected readonly ISQLiteConnection _connection;
        protected readonly object _syncLock = new object();

        public BaseDataService(ISQLiteConnectionFactory factory)
        {
            lock (_syncLock)
            {
                _connection = factory.Create(Constants.DbFileName);
            }
        }

        public bool Create(T entity)
        {
            lock (_syncLock)
            {
                return _connection.Insert(entity) > 0;
            }
        }

        public T Get(int id)
        {
            lock (_syncLock)
            {
                // Returns null when no row has that id.
                return _connection.Table<T>().Where(x => x.Id == id).FirstOrDefault();
            }
        }

        public List<T> Get()
        {
            lock (_syncLock)
            {
                return _connection.Table<T>().ToList();
            }
        }

        public List<T> Get(Expression<Func<T, bool>> expression)
        {
            lock (_syncLock)
            {
                return _connection.Table<T>().Where(expression).ToList();
            }
        }

        public bool Update(T entity)
        {
            lock (_syncLock)
            {
                return _connection.Update(entity) > 0;
            }
        }

        public bool Delete(T entity)
        {
            lock (_syncLock)
            {
                return _connection.Delete(entity) > 0;
            }
        }

        public bool Delete(int id)
        {
            lock (_syncLock)
            {
                var item = _connection.Table<T>().Where(x => x.Id == id).FirstOrDefault();
                // An unknown id returns false without issuing a delete.
                return item != null && _connection.Delete(item) > 0;
            }
        }

        public bool DeleteAll()
        {
            lock (_syncLock)
            {
                // Clears the table mapped for T with raw SQL. It returns true whatever the number
                // of rows removed, including none.
                const string sql = "DELETE FROM {0}";
                _connection.Execute(string.Format(sql, _connection.GetMapping(typeof(T)).TableName));
                return true;
            }
        }

        public int Count()
        {
            lock (_syncLock)
            {
                return _connection.Table<T>().Count();
            }
        }

        public int CountFiltered(Expression<Func<T, bool>> expression)
        {
            lock (_syncLock)
            {
                return _connection.Table<T>().Where(expression).Count();
            }
        }
    }
}
