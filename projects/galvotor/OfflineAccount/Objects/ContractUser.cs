using System;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// The contract users are all the users, that have been granted access to this contract.
    /// </summary>
    public class ContractUser
    {
        /// <summary>
        /// A separate record key. Nothing here prevents two records with the same UserId and
        /// ContractId.
        /// </summary>
        private string _Id;
        /// <summary>
        /// The Id of the record.
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// UserId and ContractId are strings, matching the string keys on AccountDatabaseUser and
        /// Contract.
        /// </summary>
        private string _UserId;
        /// <summary>
        /// The Id of the user.
        /// </summary>
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// The Id of the contract to which access has been granted to the user.
        /// </summary>
        private string _ContractId;

        public string ContractId
        {
            get { return _ContractId; }
            set { _ContractId = value; }
        }

        /// <summary>
        /// Inactive is the zero value, so a new record counts as inactive until Status is set.
        /// </summary>
        private ContractUserStatusEnum _Status;
        /// <summary>
        /// The state of the contract-user record. If this user no longer has access to the Contract, then the user is flagged as Uninvited.
        /// </summary>
        public ContractUserStatusEnum Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// These dates are not nullable, so a moment never recorded reads as DateTime.MinValue.
        /// Callers must treat that value as "never".
        /// </summary>
        private DateTime _LastOnline;
        /// <summary>
        /// When the user last logged on to the Internet to get information.
        /// </summary>
        public DateTime LastOnline
        {
            get { return _LastOnline; }
            set { _LastOnline = value; }
        }

        private DateTime _LastOpened;
        /// <summary>
        /// When the vendor contract was last opened in the BuildCenter.
        /// </summary>
        public DateTime LastOpened
        {
            get { return _LastOpened; }
            set { _LastOpened = value; }
        }

        private DateTime _LastCollected;
        /// <summary>
        /// When the vendor contract was last collected from the Internet.
        /// </summary>
        public DateTime LastCollected
        {
            get { return _LastCollected; }
            set { _LastCollected = value; }
        }

        private DateTime _LastExported;
        /// <summary>
        /// When the last activation file was exported.
        /// </summary>
        public DateTime LastExported
        {
            get { return _LastExported; }
            set { _LastExported = value; }
        }

        private DateTime _LastDelivered;
        public DateTime LastDelivered
        {
            get { return _LastDelivered; }
            set { _LastDelivered = value; }
        }

    }
}
