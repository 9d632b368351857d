namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// refers to a view: a table or view that a schema lists among its views
	/// </summary>
	public interface IDataProviderView : IDataProviderTableOrView
	{
	}
}
