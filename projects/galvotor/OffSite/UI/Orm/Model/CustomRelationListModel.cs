/*
 * Groups the custom relation items of one type in a current list and an original list, together
 * with a TypeModel reference.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using System.Collections.Generic;
    using galvotor.Library.Orm.CustomFields.Objects;
    using galvotor.OffSite.Objects.OffSite;

    public class CustomRelationListModel {
        private TypeModel typeModel;
        /// <summary>
        /// Both lists are created by field initializers as distinct empty instances, but the
        /// setters accept any list, null included, so readers cannot assume a list exists after
        /// assignment.
        /// </summary>
        private List<CustomRelationItemModel> customRelations = new List<CustomRelationItemModel>();
        private List<CustomRelationItemModel> originalCustomRelations = new List<CustomRelationItemModel>();

        public TypeModel TypeModel {
            get { return typeModel; }
            set { typeModel = value; }
        }

        public List<CustomRelationItemModel> CustomRelations {
            get { return customRelations; }
            set { customRelations = value; }
        }

        public List<CustomRelationItemModel> OriginalCustomRelations {
            get { return originalCustomRelations; }
            set { originalCustomRelations = value; }
        }
    }
}
