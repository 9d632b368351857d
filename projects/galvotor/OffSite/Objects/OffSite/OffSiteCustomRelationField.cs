/*
 * Extends CustomRelationField with offline synchronization members and a link back to its owning
 * OffSiteCustomRelationDefinition. The link is a string key, CustomRelationDefinitionId,
 * re-declared here with DataMember, ForeignKey and SystemField next to a CustomRelationDefinition
 * navigation property. The owning definition's CustomRelationFields list uses the same name in its
 * CollectionForeignKey. Equality compares the two objects' JSON text.
 */
using System;
using System.Linq;

using galvotor.Library.Orm.CustomFields.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using System.Runtime.Serialization;
using galvotor.Library.Converters;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteCustomRelationField", IsPersistent = true)]
    public class OffSiteCustomRelationField : CustomRelationField, IOfflineBaseChangeableSynchronizedTable, IEquatable<OffSiteCustomRelationField>
    {
        #region Overrides

        /// <summary>
        /// Handles the equals with json string to prevent duplicated data
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(OffSiteCustomRelationField other)
        {
            // Returns true only when both serializations are identical strings, so any member that
            // differs in the output makes the two fields unequal.
            var str1 = JsonConverter.SerializeObject(this);
            var str2 = JsonConverter.SerializeObject(other);

            return (str1 == str2);
        }

        #endregion

        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCustomRelationField()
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

        //making CustomRelationDefinitionId visible, as it's updated from client to avoid database throwing error on foreign key not found (galvotor.OffSite.Objects.OffSite.OffSiteCustomRelationDefinition)
        [DataMember]
        [ForeignKey(@"CustomRelationDefinition")]
        [SystemField]
        public new String CustomRelationDefinitionId { get; set; }
        /// <summary>
        /// The navigation property is not a DataMember, so only the id string travels through
        /// data-contract serialization. Because that id is declared with new, code holding a
        /// CustomRelationField-typed reference reads and writes the inherited member, not the one
        /// declared here.
        /// </summary>
        public OffSiteCustomRelationDefinition CustomRelationDefinition { get; set; }

        [DataMember]
        [SystemField]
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
