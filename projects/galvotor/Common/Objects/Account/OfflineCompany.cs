using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A company of the account (contract owner or partner), synchronised from the cloud service.
    /// BUSA fields are the business address.
    /// </summary>
    [DataContract]
    [Entity("OfflineCompany", IsPersistent = true)]
    public class OfflineCompany : IOfflineBaseSynchronizedTable
    {
        #region Members

        /// <summary>
        /// Each new instance gets a fresh GUID string. DataContractSerializer skips field
        /// initializers, so a deserialized object takes its Id only from the data.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineCompany()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Key position 0 of the entity; the ORM and the data contract read and write the same
        /// value.
        /// </summary>
        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        [DataMember]
        [SystemField]
        public string Name { get; set; }

        [DataMember]
        [SystemField]
        public string DisplayName { get; set; }

        /// <summary>
        /// This is a separate field from BUSACountryName, the country of the business address.
        /// </summary>
        [DataMember]
        [SystemField]
        public string CountryName { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAStreet { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAHouseNumber { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAHouseNumberExtension { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAAddressLine1 { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAAddressLine2 { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAAddressLine3 { get; set; }

        [DataMember]
        [SystemField]
        public string BUSAPostalCode { get; set; }

        [DataMember]
        [SystemField]
        public string BUSACity { get; set; }

        [DataMember]
        [SystemField]
        public string BUSARegion { get; set; }

        [DataMember]
        [SystemField]
        public string BUSACountryName { get; set; }

        /// <summary>
        /// The Partner fields belong to partner companies; a contract owner may leave them null.
        /// </summary>
        [DataMember]
        [SystemField]
        public string PartnerSupportEmail { get; set; }

        [DataMember]
        [SystemField]
        public string PartnerReportingEmail { get; set; }

        [DataMember]
        [SystemField]
        public string PartnerSupportTelephone { get; set; }

        [DataMember]
        [SystemField]
        public string TradeRegisterIdentifier { get; set; }

        [DataMember]
        [SystemField]
        public string VatIdentifier { get; set; }

        #endregion

        #region Datarow Helper Properties

        /// <summary>
        /// Set by the server. Unlike the changeable tables, this entity has no LocalTimeStamp, so
        /// it is not changed locally.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }

        #endregion
    }
}
