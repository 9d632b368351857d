/*
 * Describes a Btrieve database for the data-provider layer: a name, the owning data provider and
 * its schemas. If no schema list has been set, the first read of Schemas builds and keeps a list
 * holding one BtrieveDataProviderSchema that points back to this database.
 */
using System.Collections.Generic;

using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Btrieve.Helpers;

namespace galvotor.Library.DataProviders.Btrieve
{
	public class BtrieveDataProviderDatabase: IDataProviderDatabase
	{
		string _Name;
		IEnumerable<IDataProviderSchema> _Schemas;
		IDataProvider _DataProvider;
		public BtrieveDataProviderDatabase()
		{ }

		public string Name
		{
			get
			{
				return _Name;
			}

			set
			{
				_Name = value;
			}
		}

		public IEnumerable<IDataProviderSchema> Schemas
		{
			get
			{
				// Setting Schemas to null makes the next read build the default one-schema list
				// again.
				return _Schemas ?? (_Schemas = new List<IDataProviderSchema>()
				{
					new BtrieveDataProviderSchema() {  Database = this }
				});
			}

			set
			{
				_Schemas = value;
			}
		}

		public IDataProvider DataProvider
		{
			get
			{
				return _DataProvider;
			}

			set
			{
				_DataProvider = value;
			}
		}

		public string TechnicalName
		{
			get
			{
				return this.Name;
			}
		}
	}
}
