// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Linq;

namespace IQToolkit
{
    /// <summary>
    /// A provider that hands out tables of entities and writes entities back. The write members
    /// are implemented by the concrete provider (DBEntityProvider).
    /// </summary>
    public interface IEntityProvider
    {
        IEntityTable<T> GetTable<T>();
        IEntityTable<T> GetTable<T>(string tableId);
        IEntityTable GetTable(Type type);
        IQueryable<T> GetEntities<T>(List<string> filters = null);
        int InsertEntity<T>(T entity);
        int InsertEntity<T>(T entity, object columnDefinitions);
        void InsertEntities<T>(IEnumerable<T> entities);
        int StoreEntity<T>(T entity);
        void StoreEntities<T>(IEnumerable<T> entities);
        int UpdateEntity<T>(T entity);
        void UpdateEntities<T>(IEnumerable<T> entities);
        int DeleteEntity<T>(T entity);
        void DeleteEntities<T>(IEnumerable<T> entities);
    }

    /// <summary>
    /// A queryable table; writes go to the provider's entity methods.
    /// </summary>
    public interface IEntityTable : IQueryable
    {
        object GetById(object id);
        int Insert(object instance);
        int Update(object instance);
        int Delete(object instance);
        int InsertOrUpdate(object instance);
    }

    public interface IEntityTable<T> : IQueryable<T>, IEntityTable
    {
        new T GetById(object id);
        int Insert(T instance);
        int Update(T instance);
        int Delete(T instance);
        int InsertOrUpdate(T instance);
    }
}
