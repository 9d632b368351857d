/*
 * Represents the schema level under a Btrieve database. It holds a name and a link back to the
 * owning database, and reading Tables or Views gives a new empty list.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Btrieve
{
	public class BtrieveDataProviderSchema: IDataProviderSchema
	{
		string _Name;
		List<IDataProviderTable> _Tables;
		IDataProviderDatabase _Database;
		public BtrieveDataProviderSchema()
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

		public IEnumerable<IDataProviderTable> Tables
		{
			get
			{
				this._Tables = new List<IDataProviderTable>();
				return _Tables;
			}

			set
			{
				throw new NotImplementedException();
			}
		}
		public IEnumerable<IDataProviderView> Views
		{
			get
			{
				return new List<IDataProviderView>();
			}

			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// BtrieveDataProviderDatabase.Schemas sets this when it builds its default schema, so a
		/// schema made there can reach its database.
		/// </summary>
		public IDataProviderDatabase Database
		{
			get
			{
				return _Database;
			}

			set
			{
				_Database = value;
			}
		}

		public string TechnicalName
		{
			get
			{
				throw new NotImplementedException();
			}
		}
	}
}
