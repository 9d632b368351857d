using System.Collections.Generic;

namespace galvotor.Common.Objects.Account.Collections
{
    /// <summary>
    /// The account of an account database with the contracts a user may open in it.
    /// </summary>
    public class OfflineAccountConfig
    {
        public OfflineAccount Account { get; set; }

        public List<OfflineContract> Contracts { get; set; } = new List<OfflineContract>();
    }
}
