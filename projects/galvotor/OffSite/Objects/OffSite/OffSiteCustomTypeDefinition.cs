/*
 * Extends CustomTypeDefinition with offline synchronization members: a GUID string key, a contract
 * id, server and local timestamps, and deleted and changed flags. It implements equality twice,
 * once against other type definitions and once against OffSiteCustomFieldDefinition. Both
 * overloads compare JSON text produced by JsonObjectHandler.SerializeToJson rather than the
 * JsonConverter used by the other definition classes.
 */
using System;

using galvotor.Library.Orm.CustomFields.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Converters;
using System.Runtime.Serialization;
using galvotor.Library.FileHandlers;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteCustomTypeDefinition", IsPersistent = true)]
    public class OffSiteCustomTypeDefinition : CustomTypeDefinition, IOfflineBaseChangeableSynchronizedTable, IEquatable<OffSiteCustomFieldDefinition>, IEquatable<OffSiteCustomTypeDefinition>
    {
        #region Overrides

        /// <summary>
        /// Handles the equals with json string to prevent duplicated data
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(OffSiteCustomFieldDefinition other)
        {
            // Compares a type definition with a field definition by their serialized text; the
            // result is true only when both produce the same string, so it depends entirely on
            // what the serializer writes for two different classes.
            var str1 = JsonObjectHandler.SerializeToJson(this);
            var str2 = JsonObjectHandler.SerializeToJson(other);

            return (str1 == str2);
        }

        /// <summary>
        /// Handles the equals with json string to prevent duplicated data
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(OffSiteCustomTypeDefinition other)
        {
            // The same string test for two type definitions: they are equal exactly when the
            // serialized strings match.
            var str1 = JsonObjectHandler.SerializeToJson(this);
            var str2 = JsonObjectHandler.SerializeToJson(other);

            return (str1 == str2);
        }

        #endregion

        /// <summary>
        /// Each instance starts with a fresh 36-character GUID string key.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCustomTypeDefinition()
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

        [DataMember]
        [SystemField]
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
        /// Left out of the data contract, having no DataMember.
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
