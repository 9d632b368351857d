namespace galvotor.Library.Mapping
{
	/// <summary>
	/// Stage at which a mapping runs.
	/// </summary>
	public enum MappingTriggerEnum
	{
		/// <summary>
		/// defined mapping
		/// </summary>
		PreMapping,
		/// <summary>
		/// inner mapping
		/// </summary>
		Mapping,
		/// <summary>
		/// afterMapping
		/// </summary>
		PostMapping,
		/// <summary>
		/// on the source object right after it is loaded
		/// </summary>
		PostLoad
	}
}
