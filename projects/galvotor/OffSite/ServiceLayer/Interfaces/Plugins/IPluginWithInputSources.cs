using System.Collections.Generic;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// A plugin action whose data queries may take fields of outer queries of the workflow
    /// (forward references) into account.
    /// </summary>
    public interface IPluginWithInputSources
    {
        /// <summary>
        /// addUnrelatedFields is true when the outer queries hold forward reference fields for this
        /// action; unrelatedDataQueryContainersForwardReferences are those outer queries (or null).
        /// </summary>
        DataQueryContainerHolder ProvideDataQuery(IContractService contractService, bool addUnrelatedFields, IEnumerable<IDataQueryContainer> unrelatedDataQueryContainersForwardReferences);
    }
}
