/*
 * Gives a plugin read-only access to the account service and the contract service.
 */
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IPluginContext
    {
        IAccountService AccountService { get; }
        IContractService ContractService { get; }
    }
}
