/*
 * Describes one custom relation of a type: a relation definition, its kind, a new-item flag and
 * the list of its field models. The definition's type and property names are exposed as read-only
 * shortcuts.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using System.Collections.Generic;
    using galvotor.Library.Orm.CustomFields.Objects;
    using galvotor.OffSite.Objects.OffSite;

    public class CustomRelationItemModel {
        private TypeModel typeModel;
        private bool isNew;
        private RelationTypeEnum relationType;
        private OffSiteCustomRelationDefinition customRelationDefinition;
        private List<CustomRelationFieldModel> customRelationFields;

        /// <summary>
        /// The field list starts empty, while IsNew starts false and RelationType starts at the
        /// enum's default value until a caller sets them.
        /// </summary>
        public CustomRelationItemModel() {
            CustomRelationFields = new List<CustomRelationFieldModel>();
        }

        public TypeModel TypeModel {
            get { return typeModel; }
            set { typeModel = value; }
        }

        public bool IsNew {
            get { return isNew; }
            set { isNew = value; }
        }

        public RelationTypeEnum RelationType {
            get { return relationType; }
            set { relationType = value; }
        }

        public OffSiteCustomRelationDefinition CustomRelationDefinition {
            get { return customRelationDefinition; }
            set { customRelationDefinition = value; }
        }

        public List<CustomRelationFieldModel> CustomRelationFields {
            get { return customRelationFields; }
            set { customRelationFields = value; }
        }

        /// <summary>
        /// This and the three shortcuts below use the null-conditional operator, so they return
        /// null while CustomRelationDefinition is unset instead of throwing, unlike the field names
        /// of CustomRelationFieldModel.
        /// </summary>
        public string ChildOrmTypeName {
            get { return CustomRelationDefinition?.ChildOrmTypeName; }
        }

        public string NavigationProperty {
            get { return CustomRelationDefinition?.NavigationProperty; }
        }

        public string ParentOrmTypeName {
            get { return CustomRelationDefinition?.ParentOrmTypeName; }
        }

        public string CollectionProperty {
            get { return CustomRelationDefinition?.CollectionProperty; }
        }
    }
}
