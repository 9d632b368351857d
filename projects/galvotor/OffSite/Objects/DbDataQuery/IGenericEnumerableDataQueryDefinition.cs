/*
 * Adds a strongly typed IEnumerable<T> accessor to an enumerable query definition.
 */
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    public interface IGenericEnumerableDataQueryDefinition<T>: IEnumerableDataQueryDefinition
    {
        IEnumerable<T> GetTypedEnumerable();
    }
}
