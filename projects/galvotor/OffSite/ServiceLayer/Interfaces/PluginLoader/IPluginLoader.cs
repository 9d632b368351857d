using System.Collections.Generic;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader
{
    /// <summary>
    /// Plugins holds the list filled by LoadPlugins from the contract config collection.
    /// </summary>
    public interface IPluginLoader
    {
        List<IPlugin> Plugins { get; }

        /// <summary>
        /// The query dependencies between the loaded plugins' actions.
        /// </summary>
        PluginWorkflow Workflow { get; }

        void LoadPlugins(OffSiteContractConfigCollection offSiteContractConfig);
    }
}
