namespace galvotor.OffSite.UI.Mapping.Model {
	/// <summary>
	/// A kind of relation between types that a mapping source tree can show.
	/// </summary>
	public class RelationShipsTypeModel {
	}
}
