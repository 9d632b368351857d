using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// The platform contract with data, for a customer, being licensed for one or more users.
    /// </summary>
    [EntityAttribute("Contract", IsPersistent = true)]
    // THIS FILE IS PRESERVED BY THE CLASS GENERATOR
    public class Contract
    {
        #region Basic Properties

        private string _Id;
        /// <summary>
        /// The key is a string with no identity, so a unique Id must be assigned before the record
        /// is saved.
        /// </summary>
        [LanguageDisplayName("Id")]
        [LanguageDescription("The ID of the contract")]
        [SystemField()]
        [PrimaryKey()]//Identity is not supported in this datatype and when creating the database
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


        /// <summary>
        /// Description of the contract line
        /// </summary>
        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        private string _ContractConfigJSON;
        [SystemField()]
        public string ContractConfigJSON
        {
            get { return _ContractConfigJSON; }
            set { _ContractConfigJSON = value; }
        }


        /// <summary>
        /// Not nullable, so a date that is never set reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _ContractConfigDateChanged;
        public DateTime ContractConfigDateChanged
        {
            get { return _ContractConfigDateChanged; }
            set { _ContractConfigDateChanged = value; }
        }


        private string _ContractConfigRowVersion;
        /// <summary>
        /// The versioning used for optimistic concurrency.
        /// </summary>
        public string ContractConfigRowVersion
        {
            // Kept as opaque text for the concurrency check. It is meant to be sent back unchanged
            // with an update.
            get { return _ContractConfigRowVersion; }
            set { _ContractConfigRowVersion = value; }
        }


        /// <summary>
        /// Defaults to whichever PlatformEnum member has the value 0.
        /// </summary>
        private PlatformEnum _Platform;
        public PlatformEnum Platform
        {
            get { return _Platform; }
            set { _Platform = value; }
        }

        #endregion
    }
}
