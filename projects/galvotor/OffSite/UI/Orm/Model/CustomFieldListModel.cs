/*
 * Holds the custom fields of one type as two lists, plus a selected entry and a link to a
 * TypeModel. The class only stores these references and does not enforce any relation between
 * them.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using System.Collections.Generic;
    using galvotor.Library.Orm.CustomFields;
    using galvotor.Library.Orm.CustomFields.Objects;

    public class CustomFieldListModel {
        private TypeModel typeModel;
        private CustomFieldItemModel selectedItem;
        private List<CustomFieldItemModel> customFields;
        private List<CustomFieldItemModel> originalCustomFields;

        /// <summary>
        /// Both lists start empty and as separate instances, so adding to CustomFields leaves
        /// OriginalCustomFields unchanged unless a caller assigns the same list to both.
        /// </summary>
        public CustomFieldListModel() {
            OriginalCustomFields = new List<CustomFieldItemModel>();
            CustomFields = new List<CustomFieldItemModel>();
        }

        public List<CustomFieldItemModel> CustomFields {
            get { return customFields; }
            set { customFields = value; }
        }

        public List<CustomFieldItemModel> OriginalCustomFields {
            get { return originalCustomFields; }
            set { originalCustomFields = value; }
        }

        public TypeModel TypeModel {
            get { return typeModel; }
            set { typeModel = value; }
        }

        public CustomFieldItemModel SelectedItem {
            get { return selectedItem; }
            set { selectedItem = value; }
        }
    }
}
