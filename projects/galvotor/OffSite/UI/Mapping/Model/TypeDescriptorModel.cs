namespace galvotor.OffSite.UI.Mapping.Model {
	/// <summary>
	/// A type that a mapping source tree offers as a source (fixed values, settings, templates, processors, value types).
	/// </summary>
	public class TypeDescriptorModel {
	}
}
