namespace galvotor.OffSite.UI.Mapping.Model {
	/// <summary>
	/// A navigation property of a type in a mapping source tree, for which the controller gives the type it leads to.
	/// </summary>
	public class NavigationPropertyModel {
	}
}
