namespace galvotor.Library.Mapping
{
	/// <summary>
	/// Direction or purpose of a mapping container.
	/// </summary>
	public enum MappingContainerTypeEnum
	{
		Import,
		Export,
		GetFiles
	}
}
