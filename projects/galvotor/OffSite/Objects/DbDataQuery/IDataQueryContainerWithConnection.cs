/*
 * A data query container that also exposes its DataConnectionConfigItem through a read-only
 * property.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.DbDataQuery
{
    [PublicAPI]
    public interface IDataQueryContainerWithConnection : IDataQueryContainer
    {
        DataConnectionConfigItem DataConnectionConfigItem { get; }
    }
}
