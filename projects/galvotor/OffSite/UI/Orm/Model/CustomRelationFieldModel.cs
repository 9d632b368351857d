/*
 * Wraps one custom relation field and passes its parent and child field names through, keeping a
 * relation item model alongside it.
 */
namespace galvotor.OffSite.UI.Orm.Model {
    using galvotor.Library.Orm.CustomFields.Objects;
    using galvotor.OffSite.Objects.OffSite;

    public class CustomRelationFieldModel {
        private CustomRelationItemModel customRelationItemModel;

        public OffSiteCustomRelationField CustomRelationField { get; set; }

        /// <summary>
        /// This and ParentFieldName read CustomRelationField directly, so it must be assigned
        /// before either is read, or a NullReferenceException follows.
        /// </summary>
        public string ChildFieldName {
            get { return CustomRelationField.ChildFieldName; }
        }

        public string ParentFieldName {
            get { return CustomRelationField.ParentFieldName; }
        }

        public CustomRelationItemModel CustomRelationItemModel {
            get { return customRelationItemModel; }
            set { customRelationItemModel = value; }
        }
    }
}
