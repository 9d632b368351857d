namespace galvotor.Common.Objects.Account.Collections
{
    /// <summary>
    /// An account of a user on this machine: where its database lies and the id that database
    /// carries (the portal knows both).
    /// </summary>
    public class OfflineUserConfigAccount
    {
        public string AccountId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Folder of the account database (Account_&lt;AccountId&gt;.accountdatabase); empty until the
        /// user chose one.
        /// </summary>
        public string AccountDatabasePath { get; set; }

        /// <summary>
        /// The DatabaseId of the account database as registered with the portal.
        /// </summary>
        public string DatabaseId { get; set; }

        /// <summary>
        /// The folder the DatabaseId was registered for.
        /// </summary>
        public string DatabaseIdPath { get; set; }

        /// <summary>
        /// The account selection shows this column as the button that opens the account.
        /// </summary>
        public bool IsOpen { get; set; }
    }
}
