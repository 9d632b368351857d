/*
 * Describes one query against a data connection and runs it. The SQL text comes from the Query
 * property, which applies the override query from Value to the default query and then merges in
 * Value's merge query. GetDataReader sends that text, and the parameter values if a delegate was
 * given, to the provider that the connection config item supplies. The mapping in Value can be
 * replaced at any time, so every read uses the current override and merge queries.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders;
using galvotor.Library.Orm.DataQuery;
using System;
using System.Data;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    using DbDataQuery = galvotor.Library.Orm.DataQuery.DbDataQuery;

    public class DbDataQueryDefinition : IReaderDataQueryDefinition
    {         
        /// <summary>
        /// The query set at construction. It is never replaced, and each Query read merges onto it
        /// again.
        /// </summary>
        private DbDataQuery defaultQuery;
        private IDbDataQueryMerger merger;
        private IDbDataQueryMerger overrideMerger;
        /// <summary>
        /// Optional callback that yields parameter values. When it is null, readers are requested
        /// without parameters.
        /// </summary>
        private ParameterValuesDelegate parameters;
        private DbDataQueryMapping dbDataQueryMapping;
        private DataConnectionConfigItem dataConnectionConfigItem;

        private bool addToEntities;
        private bool isPersisted;
        private Type dataType;

        /// <summary>
        /// Builds an untyped definition: no parameters, default mergers, and a null DataType until
        /// someone sets it.
        /// </summary>
        public DbDataQueryDefinition(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery)
            : this(dataConnectionConfigItem, defaultQuery, null, new DbDataQueryMerger(), new DbDataQueryOverrideMerger(), null)
        {
            
        }

        public DbDataQueryDefinition(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery, ParameterValuesDelegate parameters, IDbDataQueryMerger merger, IDbDataQueryMerger overrideMerger, Type dataType)
        {
            // Value starts as an empty mapping so that Query can read OverrideQuery and MergeQuery
            // straight away. If Value is set to null, reading Query throws a
            // NullReferenceException.
            this.Value = new DbDataQueryMapping();
            this.dataConnectionConfigItem = dataConnectionConfigItem;
            this.defaultQuery = defaultQuery; 
            this.overrideMerger = overrideMerger;
            this.merger = merger;
            this.parameters = parameters;
            this.dataType = dataType;
        }

        public DbDataQueryMapping Value
        {
            get { return this.dbDataQueryMapping; }
            set { this.dbDataQueryMapping = value; }
        }

        public bool AddToEntities
        {
            get { return this.addToEntities; }
            set { this.addToEntities = value; }
        }

        public bool IsPersisted
        {
            get { return this.isPersisted; }
            set { this.isPersisted = value; }
        }

        public virtual Type DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        public IDataProvider GetDataProvider()
        {
            // Returns null when no connection config item was given. Callers below then get a null
            // reader instead of an exception.
            return this.dataConnectionConfigItem?.GetDataProvider();
        }

        public IDataReader GetDataReader()
        {
            // Query is rebuilt from the three queries on every call. The parameter delegate is
            // invoked once per call, so each call gets fresh values.
            return (this.parameters == null ? this.GetDataProvider()?.GetReader(Query) : this.GetDataProvider()?.GetReader(Query, this.parameters()));
        }

        /// <summary>
        /// Runs the given query as it is, without merging the override or merge query into it.
        /// </summary>
        public IDataReader GetDataReader(DbDataQuery query)
        {
            // Because of the null-conditional call, query.ToString() is evaluated only when a
            // provider exists. With no provider, a null query does not throw.
            return (this.parameters == null ? this.GetDataProvider()?.GetReader(query.ToString()) : this.GetDataProvider()?.GetReader(query.ToString(), this.parameters()));
        }

        /// <summary>
        /// Default query contains operations on default target table
        /// </summary>
        public DbDataQuery DefaultQuery 
        {
            get { return this.defaultQuery; }
        }

        /// <summary>
        /// Merges default, override and additional queries to be performed on target table
        /// </summary>
        public DbDataQuery OverrideAndMerge(DbDataQuery defaultQuery, DbDataQuery overrideQuery, DbDataQuery mergeQuery)
        {
            // The order matters: the override merger combines default and override first, and the
            // general merger then adds mergeQuery to that result.
            return merger.Merge(overrideMerger.Merge(defaultQuery, overrideQuery), mergeQuery);
        }

        /// <summary>
        /// Recomputed on every read: for example, with Value.OverrideQuery and Value.MergeQuery
        /// set, the text is default → override-merged → merged, then converted to a string.
        /// </summary>
        public string Query { get { return OverrideAndMerge(this.defaultQuery, this.Value.OverrideQuery, this.Value.MergeQuery).ToString(); } }
    }
}
