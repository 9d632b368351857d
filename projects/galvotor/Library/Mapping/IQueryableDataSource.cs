using System.Linq;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A source of rows that can be queried, optionally restricted by a Dynamic LINQ where text.
    /// </summary>
    public interface IQueryableDataSource
    {
        IQueryable<T> GetIqueryableDataSourceFromIqueryableDataSource<T>(string stringyfiedWhereCondition, bool applyWhereCondition);
    }
}
