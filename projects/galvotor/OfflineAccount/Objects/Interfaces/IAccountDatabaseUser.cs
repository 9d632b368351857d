/*
 * Describes an account user: name, password hash, id and offline day limit are read-only through
 * it, while contracts, last logon and status are settable.
 */
namespace galvotor.OfflineAccount.Objects.Interfaces
{
    using System;
    using System.Collections.Generic;

    public interface IAccountDatabaseUser
    {
        string UserName { get; }
        string PasswordHash { get; }
        string UserId { get; }
        List<Contract> UsersContracts { get; set; }
        DateTime LastLogon { get; set; }
        UserStatusEnum Status { get; set; }
        int MaxOfflineDays { get; }

    }
}
