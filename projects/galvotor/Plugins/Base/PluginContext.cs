using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.Plugins.Base
{
    /// <summary>
    /// Carries services handed to a plugin when it is created.
    /// </summary>
    public class PluginContext : IPluginContext
    {
        private IAccountService _AccountService;
        private IContractService _ContractService;

        // Some Plugins need access to the AccountService to store
        // keys to session data across the entire lifecycle of a certain Plugin, not an individual Task.
        // We need to pass this object to the Plugin on Instantiation
        public IAccountService AccountService
        {
            get => _AccountService;
            set => _AccountService = value;
        }

        /// <summary>
        /// Set by whoever creates the context; no default is supplied.
        /// </summary>
        public IContractService ContractService { get => _ContractService; set => _ContractService = value; }
    }
}
