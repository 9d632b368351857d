/*
 * Contract that combines two DbDataQuery inputs into a single returned query.
 */
namespace galvotor.Library.Orm.DataQuery
{
    public interface IDbDataQueryMerger
    {
        DbDataQuery Merge(DbDataQuery query1, DbDataQuery query2);
    }
}
