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

        /// <summary>
        /// Id of the action that provides this query.
        /// </summary>
        string ContainerOwnerId { get; set; }

        /// <summary>
        /// Id of the action whose query this one is an outer dependency of; null when none.
        /// </summary>
        string OuterId { get; set; }
    }
}
