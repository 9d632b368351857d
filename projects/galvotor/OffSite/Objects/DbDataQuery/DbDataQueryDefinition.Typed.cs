/*
 * Builds a query definition whose DataType is typeof(T). It has no parameter delegate and uses a
 * new default merger and a new default override merger.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Orm.DataQuery;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    using DbDataQuery = galvotor.Library.Orm.DataQuery.DbDataQuery;

    public class DbDataQueryDefinition<T> : DbDataQueryDefinition
    {
        public DbDataQueryDefinition(DataConnectionConfigItem dataConnectionConfigItem, DbDataQuery defaultQuery)
            : base(dataConnectionConfigItem, defaultQuery, null, new DbDataQueryMerger(), new DbDataQueryOverrideMerger(), typeof(T))
        {
          
        }
    }
}
