using System;
using galvotor.Common.Objects.Account.Collections;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Event arguments of a contract chosen in the contract selection.
    /// </summary>
    public class OfflineConfigSelectedEventArgs : EventArgs
    {
        public OfflineConfigSelectedEventArgs(OfflineContractConfig contractConfig)
        {
            ContractConfig = contractConfig;
        }

        /// <summary>
        /// The chosen contract's configuration.
        /// </summary>
        public OfflineContractConfig ContractConfig { get; }
    }
}
