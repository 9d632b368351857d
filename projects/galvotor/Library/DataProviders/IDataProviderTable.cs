namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// refers to a table: a table or view that a schema lists among its tables
	/// </summary>
	public interface IDataProviderTable : IDataProviderTableOrView
	{
	}
}
