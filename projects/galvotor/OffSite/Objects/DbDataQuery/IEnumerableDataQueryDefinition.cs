/*
 * A query definition whose data is read through a non-generic IEnumerable.
 */
using System.Collections;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public interface IEnumerableDataQueryDefinition : IQueryDefinition
    {
        IEnumerable GetEnumerable();
    }
}
