/*
 * Gives the generic query container its element type: each constructor fills in the arguments the
 * caller left out and hands them to the base container, with typeof(T) added as the last argument.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders;
using galvotor.Library.Orm.DataQuery;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    using DbDataQuery = galvotor.Library.Orm.DataQuery.DbDataQuery;

    public class DbDataQueryContainer<T> : DbDataQueryContainer
    {
        /// <summary>
        /// The constructors form a chain. Parameters default to null, the merger to a new
        /// DbDataQueryMerger, and the override merger to a new DbDataQueryOverrideMerger. Only the
        /// last constructor calls the base.
        /// </summary>
        public DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery)
            : this(dataConnectionConfigItem, defaultQuery, null)
        {

        }
        public DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery, ParameterValuesDelegate parameters)
            : this(dataConnectionConfigItem, defaultQuery, parameters, new DbDataQueryMerger())
        {

        }
        public DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery, ParameterValuesDelegate parameters, IDbDataQueryMerger merger)
            : this(dataConnectionConfigItem, defaultQuery, parameters, merger, new DbDataQueryOverrideMerger())
        {

        }
        public DbDataQueryContainer(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery, ParameterValuesDelegate parameters, IDbDataQueryMerger merger, IDbDataQueryMerger overrideMerger)
            : base(dataConnectionConfigItem, defaultQuery, parameters, merger, overrideMerger, typeof(T))
        {

        }
    }
}
