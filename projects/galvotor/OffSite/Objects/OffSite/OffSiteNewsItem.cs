/*
 * Represents a news entry with title, summary, content and creation time as a persistent,
 * data-contract serialized entity keyed by a GUID string Id. It implements the synchronized table
 * interface and carries only a ServerTimeStamp, with no local change time.
 */
using System;
using System.Xml.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteNewsItem", IsPersistent = true)]
    public class OffSiteNewsItem : IOfflineBaseSynchronizedTable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so every instance gets a fresh
        /// GUID string Id unless a caller overwrites it.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        /// <summary>
        /// Defaults to false, and the deletion state travels with the record as a serialized system
        /// field.
        /// </summary>
        private bool _IsDeleted;
        public OffSiteNewsItem()
        {

        }


        [DataMember]
        [SystemField]
        [PrimaryKey(0)]
        public new string Id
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
        public string Title { get; set; }

        [DataMember]
        [SystemField]
        public string Summary { get; set; }


        [DataMember]
        [SystemField]
        public string Content { get; set; }



        [DataMember]
        [SystemField]
        public DateTimeOffset CreatedOn
        {
            get;
            set;
        }


        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp
        {
            get;
            set;
        }






        [DataMember]
        [SystemField]
        public new bool IsDeleted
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
    }
}
