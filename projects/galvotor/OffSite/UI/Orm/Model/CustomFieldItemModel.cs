namespace galvotor.OffSite.UI.Orm.Model {
    using galvotor.Library.Orm.CustomFields.Objects.Config;
    using galvotor.OffSite.Objects.OffSite;

    /// <summary>
    /// One extra field of a type: its definition and whether it is new.
    /// </summary>
    public class CustomFieldItemModel {
        private TypeModel typeModel;
        private bool isNew;
        private bool isUsed;
        private OffSiteCustomFieldDefinition customFieldDefinition;

        public TypeModel TypeModel {
            get { return typeModel; }
            set { typeModel = value; }
        }

        public bool IsNew {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// Whether data of the contract fills this field; set by whoever loads the list.
        /// </summary>
        public bool IsUsed {
            get { return isUsed; }
            set { isUsed = value; }
        }

        public OffSiteCustomFieldDefinition CustomFieldDefinition {
            get { return customFieldDefinition; }
            set { customFieldDefinition = value; }
        }

        /// <summary>
        /// These read through the definition with ?., so they give null while no definition is
        /// set.
        /// </summary>
        public string FieldName {
            get { return CustomFieldDefinition?.FieldName; }
        }

        public string DisplayName {
            get { return CustomFieldDefinition?.DisplayName; }
        }

        public FieldTypeEnum? FieldType {
            get { return CustomFieldDefinition?.FieldType; }
        }
    }
}
