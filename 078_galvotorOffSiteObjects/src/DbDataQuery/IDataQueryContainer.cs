using JetBrains.Annotations;
using System.ComponentModel.DataAnnotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    /// <summary>
    /// Holds one query definition.
    /// </summary>
    [PublicAPI]
    public interface IDataQueryContainer
    {
        IQueryDefinition QueryDefinition { get; set; }
    }
}
