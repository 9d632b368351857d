/*
 * Declares the contract for a storage backend that exposes its connection and ORM type info. It
 * hands out IQToolkit entity providers as sessions, which can be keyed by a Guid and removed
 * again. It also builds filtered or composable queries over entity types, runs raw SQL, creates
 * tables from ORM type info and drops unused ones.
 */
using galvotor.Library.Orm.TypeInfo;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.Storage
{
    public interface IStorage : IDisposable
    {
        #region Properties
        bool SerializeEntityInError { get; set; }
        OrmTypeInfoContainer OrmTypeInfoContainer { get; }
        IDbConnection Connection { get; }
        #endregion

        #region Methods

        void ResetContext();

        void SetEntityDatabase(Type type);

        IEnumerable<string> GetTables();

        /// <summary>
        /// numberOfRows and offset select a slice of the table's rows. IDataReader is disposable,
        /// so the caller should dispose the returned reader.
        /// </summary>
        IDataReader ReadTable(string tableName, int numberOfRows, int offset);

        IDbEntityProvider Session(QueryMapping mapping = null, EntityPolicy policy = null);

        /// <summary>
        /// The Guid given here is the same key that RemoveSessionById takes. RemoveSession instead
        /// takes the provider instance itself.
        /// </summary>
        IDbEntityProvider Session(Guid sessionId, QueryMapping mapping = null, EntityPolicy policy = null);

        void RemoveSessionById(Guid sessionId);

        void RemoveSession(IDbEntityProvider session);

        IQueryable<T> GetIqueryableDataSource<T>(List<string> filters, EntityPolicy policy = null,
            QueryMapping mapping = null);

        /// <summary>
        /// Unlike GetIqueryableDataSource, policy has no default here, and a session id of the kind
        /// used by Session(Guid, ...) is added.
        /// </summary>
        IQueryable<T> GetNamedIqueryableDataSource<T>(List<string> filters, EntityPolicy policy, Guid sessionId,
            QueryMapping mapping = null);

        IQueryable<T> GetIqueryableDataSourceFromIqueryableDataSource<T>(IQueryable<T> datasource, List<string> filters);

        /// <summary>
        /// A query over the table of T, to be extended with LINQ operators and run through
        /// CreateQuery&lt;T&gt;(Expression).
        /// </summary>
        IQueryable<T> CreateQuery<T>();

        /// <summary>
        /// Runs an expression built on a query from CreateQuery&lt;T&gt;() as a query of T.
        /// </summary>
        IQueryable<T> CreateQuery<T>(Expression expression);

        void CreateTable(OrmTypeInfo ormTypeInfo, bool updateTableAddOnly = false);

        void ExecuteNonQuery(string sql);

        int ExecuteNonQueryWithResult(string sql);

        IDataReader ExecuteQuery(string sql);

        void DropUnusedTables();

        void Encrypt();

        void Decrypt();
        #endregion
    }

}
