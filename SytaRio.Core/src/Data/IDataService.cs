/*
 * A generic contract for storing one entity type, which must derive from BaseEntity and have a
 * parameterless constructor. Each empty subinterface fixes T, so one entity's service can be asked
 * for by its own interface type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SytaRio.Core.Data.Entities;

namespace SytaRio.Core.Data
{
    /// <summary>
    /// Stores rows of one entity type in the app's SQLite database.
    /// </summary>
    public interface IDataService<T> where T : BaseEntity, new()
    {
        bool Create(T entity);

        T Get(int id);

        List<T> Get();

        List<T> Get(Expression<Func<T, bool>> expression);

        bool Update(T entity);

        bool Delete(T entity);

        bool Delete(int id);

        bool DeleteAll();

        int Count();

        int CountFiltered(Expression<Func<T, bool>> expression);
    }

    public interface ILatestViewedDataService : IDataService<LatestViewedEntity>
    {
    }

    public interface IFavouriteDirectionDataService : IDataService<FavouriteDirectionEntity>
    {
    }
}
