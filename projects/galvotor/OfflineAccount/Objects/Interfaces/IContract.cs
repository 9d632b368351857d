/*
 * Exposes a contract's JSON settings, its change date and the row version used for concurrency
 * checks.
 */
using System;

namespace galvotor.OfflineAccount.Objects.Interfaces
{
    public interface IContract
    {

        string ContractConfigJSON { get; set; }
        DateTime ContractConfigDateChanged { get; set; }
        string ContractConfigRowVersion { get; set; }


    }
}
