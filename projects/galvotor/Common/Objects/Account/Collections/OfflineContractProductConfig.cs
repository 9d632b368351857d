namespace galvotor.Common.Objects.Account.Collections
{
    /// <summary>
    /// A product of a contract and its version for the contract's version (null when the account
    /// database holds none).
    /// </summary>
    public class OfflineContractProductConfig
    {
        public OfflineContractProduct OfflineContractProduct { get; set; }

        public OfflineProductVersion OfflineProductVersion { get; set; }

        /// <summary>
        /// The product's id, as the contract product names it.
        /// </summary>
        public string ProductId
        {
            get { return OfflineContractProduct?.ProductId; }
        }
    }
}
