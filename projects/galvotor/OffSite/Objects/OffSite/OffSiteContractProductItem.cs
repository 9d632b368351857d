/*
 * Holds one product entry under a contract as a flat synchronized record: the product id, a type
 * name, a build plugin config item key and id, an optional amount and expiration, and enabled and
 * deleted flags. It implements IOfflineBaseSynchronizedTable rather than the changeable variant
 * and has no IsChanged or LocalTimeStamp.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteContractProductItem", IsPersistent = true)]
    public class OffSiteContractProductItem : IOfflineBaseSynchronizedTable
    {
        public OffSiteContractProductItem()
        {

        }

        #region fields

        private string _Id = Guid.NewGuid().ToString();

        #endregion

        #region properties

        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public string ContractId { get; set; }
        [DataMember]
        [SystemField]
        public string ProductId { get; set; }
        [DataMember]
        [SystemField]
        public string TypeName { get; set; }
        [DataMember]
        [SystemField]
        public string BuildPluginConfigItemKey { get; set; }
        [DataMember]
        [SystemField]
        public string BuildPluginConfigItemId { get; set; }
        /// <summary>
        /// Nullable, so an absent amount (null) stays distinct from an amount of zero.
        /// </summary>
        [DataMember]
        [SystemField]
        public int? Amount { get; set; }
        /// <summary>
        /// Null when no expiration is set; DateTimeOffset equality compares the instant, so the
        /// same moment written with different offsets compares equal but prints differently.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset? ExpirationDate { get; set; }

        [DataMember]
        [SystemField]
        public bool IsEnabled { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }


        #endregion
    }
}
