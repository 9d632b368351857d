/*
 * Extends CustomRelationDefinition with offline synchronization members and a list of its relation
 * fields. The list's CollectionForeignKey name, CustomRelationDefinition, matches the ForeignKey
 * on OffSiteCustomRelationField.CustomRelationDefinitionId and that class's navigation property of
 * the same name, which is how the child rows point back here. Equality is decided by comparing the
 * JSON text of the two objects.
 */
using System;
using System.Collections.Generic;

using galvotor.Library.Orm.CustomFields.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using System.Runtime.Serialization;
using galvotor.Library.Converters;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteCustomRelationDefinition", IsPersistent = true)]
    public class OffSiteCustomRelationDefinition : CustomRelationDefinition, IOfflineBaseChangeableSynchronizedTable, IEquatable<OffSiteCustomRelationDefinition>
    {
        #region Overrides

        /// <summary>
        /// Handles the equals with json string to prevent duplicated data
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(OffSiteCustomRelationDefinition other)
        {
            // Exact comparison of the two serialized strings, so any difference in the serialized
            // text, even in a single member, yields false.
            var str1 = JsonConverter.SerializeObject(this);
            var str2 = JsonConverter.SerializeObject(other);

            return (str1 == str2);
        }

        
        #endregion

        /// <summary>
        /// Each instance starts with its own 36-character GUID string key.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCustomRelationDefinition()
        {

        }
        [DataMember]
        [SystemField]
        [PrimaryKey(0)]
        public string Id
        {
            get
            {
                return _Id;
            }
            set { _Id = value; }
        }

        /// <summary>
        /// Not a DataMember and not initialized, so it is null on a new instance and absent from
        /// data-contract serialization.
        /// </summary>
        [CollectionForeignKey(@"CustomRelationDefinition")]
        public IList<OffSiteCustomRelationField> CustomRelationFields { get; set; }

        [SystemField]
        [DataMember]
        public string ContractId { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset LocalTimeStamp { get; set; }

        private bool _IsDeleted;
        [DataMember]
        [SystemField]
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

        private bool _IsChanged;

        public bool IsChanged
        {
            get
            {
                return _IsChanged;
            }
            set
            {
                _IsChanged = value;
            }
        }
    }
}
