using System.Collections.Generic;

using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.WingsCloud;

/// <summary>
///		Represents a database that is loaded by a WingsCloudDataProvider.
///	</summary>
internal sealed class WingsCloudDatabase : IDataProviderDatabase, IDataProviderObject
{
	private string name;
	private IEnumerable<IDataProviderSchema> schemas;
	private IDataProvider dataProvider;

	/// <summary>
	///		Returns the name of this database.
	/// </summary>
	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	///	<summary>
	///		Returns a collection of all schemas available in this database. Unless set otherwise, this holds a single default schema that is created on first access.
	/// </summary>
	public IEnumerable<IDataProviderSchema> Schemas
	{
		get
		{
			// The default schema is built lazily and cached, so repeated reads return the same
			// instance; setting null brings a fresh default back on the next read.
			return (this.schemas == null ? (this.schemas = new List<IDataProviderSchema>() { new WingsCloudDataProviderSchema() { Database = this } }) : this.schemas);
		}
		set { this.schemas = value; }
	}
	
	///	<summary>
	///		Returns the DataProvider that created this very instance.
	///	</summary>
	public IDataProvider DataProvider
	{
		get { return dataProvider; }
		set { dataProvider = value; }
	}

	/// <summary>
	///		Internally returns the same as Name.
	/// </summary>
	public string TechnicalName
	{
		// Only mirrors Name, so renaming the database also changes this value.
		get { return this.Name; }
	}
}
