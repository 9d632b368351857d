using System.Collections.Generic;

namespace galvotor.Common.Objects.Account.Collections
{
    /// <summary>
    /// What this machine keeps of a user (UserConfigFileManager): the name and password hash of
    /// the last online logon, for the offline logon, and the user's accounts with the paths of
    /// their databases.
    /// </summary>
    public class OfflineUserConfig
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Hash of the password of the last online logon; empty when the user was not remembered.
        /// </summary>
        public string PasswordHash { get; set; }

        public List<OfflineUserConfigAccount> Accounts { get; set; } = new List<OfflineUserConfigAccount>();
    }
}
