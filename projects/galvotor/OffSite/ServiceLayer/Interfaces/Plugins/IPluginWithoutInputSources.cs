using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// A plugin action that provides its data queries without depending on other sources.
    /// </summary>
    public interface IPluginWithoutInputSources
    {
        DataQueryContainerHolder ProvideDataQuery(IContractService contractService);
    }
}
