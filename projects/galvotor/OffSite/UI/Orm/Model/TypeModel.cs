/*
 * Describes one ORM type with its display data, entity and persistence flags, table name and an
 * optional custom type definition, and links it to its field list, its relation list and a type
 * list. The full ORM name is not stored: it is built from NameSpace and ClassName, and setting
 * OrmTypeName splits it back into those two. The usage and count figures are derived on each read
 * from the custom field list.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using System.Linq;
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.OffSite.Objects.OffSite;

    public class TypeModel {
        private string displayName;
        private string description;
        private bool isEntity;
        private bool isPersistent;
        private string tableName;
        private OffSiteCustomTypeDefinition offSiteCustomTypeDefinition;
        private string className;
        private CustomFieldListModel customFieldListModel;
        private CustomRelationListModel customRelationListModel;
        private TypeListModel typeListModel;
        /// <summary>
        /// Default namespace, which stays in place when OrmTypeName is set to a name without a dot.
        /// </summary>
        private string nameSpace = "DataLayer.CustomData.Objects";

        public string DisplayName {
            get { return displayName; }
            set { displayName = value; }
        }

        public string Description {
            get { return description; }
            set { description = value; }
        }

        public string OrmTypeName {
            get { return $"{NameSpace}.{ClassName}"; }
            // Splits on every dot: "A.B.C" sets NameSpace to "A.B" and ClassName to "C", while
            // "Widget" leaves NameSpace as it was and sets only ClassName, so the getter then
            // returns "DataLayer.CustomData.Objects.Widget". A null value throws in Split.
            set { 
                string[] splittedOrmTypeName = value.Split('.');
                if (splittedOrmTypeName.Length > 1) {
                    NameSpace = string.Join(".",
                        splittedOrmTypeName.Take(splittedOrmTypeName.Length - 1));
                }
                ClassName = splittedOrmTypeName.LastOrDefault();
            }
        }

        public bool IsEntity {
            get { return isEntity; }
            set { isEntity = value; }
        }

        public bool IsPersistent {
            get { return isPersistent; }
            set { isPersistent = value; }
        }

        public string TableName {
            get { return tableName; }
            set { tableName = value; }
        }

        public int CustomFieldCount {
            // Returns 0 when the field list model or its list is null.
            get { return CustomFieldListModel?.CustomFields?.Count ?? 0; }
        }
        
        public bool IsCustomType {
            get { return OffSiteCustomTypeDefinition != null; }
        }

        [LanguageDisplayName("In use")]
        public bool IsUsed {
            // True when any custom field reports IsUsed, and false when the list is empty or
            // missing.
            get {
                return CustomFieldListModel?.CustomFields?.Where(i => i.IsUsed).Any() ?? false;
            }
        }

        public OffSiteCustomTypeDefinition OffSiteCustomTypeDefinition {
            get { return offSiteCustomTypeDefinition; }
            set { offSiteCustomTypeDefinition = value; }
        }

        public string NameSpace {
            get { return nameSpace; }
            set { nameSpace = value; }
        }

        public string ClassName {
            get { return className; }
            set { className = value; }
        }

        public CustomFieldListModel CustomFieldListModel {
            get { return customFieldListModel; }
            set { customFieldListModel = value; }
        }

        public CustomRelationListModel CustomRelationListModel {
            get { return customRelationListModel; }
            set { customRelationListModel = value; }
        }

        public TypeListModel TypeListModel {
            get { return typeListModel; }
            set { typeListModel = value; }
        }
    }
}
