/*
 * A query definition whose rows are read through an IDataReader.
 */
using System.Data;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public interface IReaderDataQueryDefinition : IQueryDefinition
    {
        IDataReader GetDataReader();
    }
}
