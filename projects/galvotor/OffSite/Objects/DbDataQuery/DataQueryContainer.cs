/*
 * Pairs a data connection config item with a query definition. DbDataQueryContainer builds that
 * definition from a default DbDataQuery and merger objects, and the plain container leaves it for
 * callers to assign.
 */
using System;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Orm.DataQuery;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    public class DataQueryContainer : IDataQueryContainerWithConnection
    {
        private readonly DataConnectionConfigItem _DataConnectionConfigItem;

        private IQueryDefinition _QueryDefinition;


        public DataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem)
        {
            _DataConnectionConfigItem = dataConnectionConfigItem;
        }


        public DataConnectionConfigItem DataConnectionConfigItem => _DataConnectionConfigItem;

        public virtual IQueryDefinition QueryDefinition
        {
            get { return _QueryDefinition; }
            set { _QueryDefinition = value; }
        }

        public string ContainerOwnerId { get; set; }

        public string OuterId { get; set; }

        /// <summary>
        /// The result type.
        /// </summary>
        public Type DataType => _QueryDefinition?.DataType;
    }

    public class DbDataQueryContainer : DataQueryContainer
    {
        /// <summary>
        /// The public constructor chains to the protected one with no parameter delegate, no
        /// explicit data type, and a new DbDataQueryMerger and DbDataQueryOverrideMerger.
        /// </summary>
        public DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, galvotor.Library.Orm.DataQuery.DbDataQuery defaultQuery) : this(
            dataConnectionConfigItem,
            defaultQuery,
            null,
            new DbDataQueryMerger(),
            new DbDataQueryOverrideMerger(),
            null)
        {
        }


        protected DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, galvotor.Library.Orm.DataQuery.DbDataQuery defaultQuery,
            ParameterValuesDelegate parameters,
            IDbDataQueryMerger merger,
            IDbDataQueryMerger overrideMerger,
            Type dataType) :
            base(dataConnectionConfigItem)
        {
            // The same connection item passed to the base is handed to the definition as well, so
            // container and definition refer to one connection.
            var dataQueryDefinition = new DbDataQueryDefinition(dataConnectionConfigItem, defaultQuery, parameters,
                merger,
                overrideMerger, dataType);
            // Assigning through the virtual property, rather than the field, lets a subclass
            // override intercept the value.
            QueryDefinition = dataQueryDefinition;
        }
    }
}
