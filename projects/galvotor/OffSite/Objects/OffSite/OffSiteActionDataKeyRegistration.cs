/*
 * Defines a persisted key registration. It ties a string key to a session action and an action
 * data record, and stores a hash, a type description, the content and a context. It also carries
 * three generic IndexedField strings and an IsDeleted flag, has a GUID string key, and has no
 * timestamps.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteActionDataKeyRegistration", IsPersistent = true)]
    public class OffSiteActionDataKeyRegistration : IOfflineBaseClass
    {
        private bool _IsDeleted;
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteActionDataKeyRegistration()
        {
        }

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

        [SystemField]
        [DataMember]
        public string Key { get; set; }

        [SystemField]
        [DataMember]
        public string SessionActionId { get; set; }

        /// <summary>
        /// A plain string column with no ForeignKey attribute, so the ORM attributes declare no
        /// link to OffSiteActionData. Any match with an OffSiteActionData Id depends on the code
        /// that sets this value.
        /// </summary>
        [SystemField]
        [DataMember]
        public string ActionDataId { get; set; }

        [SystemField]
        [DataMember]
        public string Hash { get; set; }

        [SystemField]
        [DataMember]
        public string TypeDescription { get; set; }

        [SystemField]
        [DataMember]
        public string Content { get; set; }

        [SystemField]
        [DataMember]
        public string Context { get; set; }

        [SystemField]
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                _IsDeleted = value;
            }
        }

        [SystemField]
        [DataMember]
        public string IndexedField1 { get; set; }

        [SystemField]
        [DataMember]
        public string IndexedField2 { get; set; }

        [SystemField]
        [DataMember]
        public string IndexedField3 { get; set; }
    }
}
