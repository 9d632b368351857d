/*
 * Keeps a list of type models, the selected one, and the types marked for deletion.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using System.Collections.Generic;

    public class TypeListModel {
        private List<TypeModel> typeModels;
        private TypeModel selectedItem;
        /// <summary>
        /// This list is readonly with no setter, so its instance stays fixed while callers change
        /// its entries; TypeModels, by contrast, starts null.
        /// </summary>
        private readonly List<TypeModel> typesToDelete = new List<TypeModel>();

        public List<TypeModel> TypeModels {
            get { return typeModels; }
            set { typeModels = value; }
        }

        public List<TypeModel> TypesToDelete {
            get { return typesToDelete; }
        }

        public TypeModel SelectedItem {
            get { return selectedItem; }
            set { selectedItem = value; }
        }
    }
}
