/*
 * Marks a type as parent, child or neither in a relation.
 */
namespace galvotor.OffSite.UI.Orm.Model {
	public enum RelationTypeEnum {
		None,
		TypeIsParent,
		TypeIsChild
	}
}
