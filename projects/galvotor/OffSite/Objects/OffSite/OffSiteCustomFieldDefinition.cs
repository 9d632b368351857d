/*
 * Extends the CustomFieldDefinition base with the members needed for offline synchronization: a
 * GUID string key, the owning contract id, server and local timestamps, and deleted and changed
 * flags. Its Equals serializes both definitions to JSON and compares the resulting strings
 * exactly, so equality follows whatever the serializer writes.
 */
using System;

using galvotor.Library.Orm.CustomFields.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.TabularData;
using System.Runtime.Serialization;
using galvotor.Library.Converters;
using galvotor.Library.Language.Serialization;
using galvotor.Common.Resources;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteCustomFieldDefinition", IsPersistent = true)]
    public class OffSiteCustomFieldDefinition : CustomFieldDefinition, IOfflineBaseChangeableSynchronizedTable, IEquatable<OffSiteCustomFieldDefinition>
    {
        #region Overrides

        /// <summary>
        /// Handles the equals with json string to prevent duplicated data
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(OffSiteCustomFieldDefinition other)
        {
            // Both sides go through the same serializer, so the result depends only on its output:
            // two instances are equal exactly when the strings match character for character,
            // which means member values, their order in the output and formatting all count.
            var str1 = JsonConverter.SerializeObject(this);
            var str2 = JsonConverter.SerializeObject(other);

            return (str1 == str2);
        }

        #endregion

        /// <summary>
        /// The field initializer gives each instance a fresh 36-character GUID string key before
        /// the constructor body runs.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCustomFieldDefinition()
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
        public string ContractId { get; set; }


        [SystemField]
        [DataMember]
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

        /// <summary>
        /// No DataMember or SystemField, so it is left out of the data contract.
        /// </summary>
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
