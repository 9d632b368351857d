using System.Collections.Generic;

namespace galvotor.Common.Objects.Account.Collections
{
    /// <summary>
    /// A contract with its products, each with the product version of the contract's version.
    /// </summary>
    public class OfflineContractConfig
    {
        public OfflineContract Contract { get; set; }

        public List<OfflineContractProductConfig> ContractProductConfigs { get; set; } = new List<OfflineContractProductConfig>();
    }
}
