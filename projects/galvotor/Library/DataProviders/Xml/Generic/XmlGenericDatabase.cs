using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic
{
	/// <summary>
	/// The one database of the generic provider. It holds one schema, whose tables follow the
	/// connection mode (see XmlGenericSchema).
	/// </summary>
	public class XmlGenericDatabase : IDataProviderDatabase, IDataProviderObject
	{
		public const string DefaultName = "XmlGeneric";

		private string name = DefaultName;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string TechnicalName
		{
			get { return Name; }
		}

		public IDataProvider DataProvider { get; set; }

		/// <summary>
		/// A new schema on each read, pointing back to this database.
		/// </summary>
		public IEnumerable<IDataProviderSchema> Schemas
		{
			get
			{
				return new List<IDataProviderSchema>() { new XmlGenericSchema { Name = DefaultName, Database = this } };
			}
			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
