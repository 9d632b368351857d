using System;

namespace galvotor.Library.DataProviders.Btrieve
{
	/// <summary>
	/// A column of a Btrieve table: one query field of its file.
	/// </summary>
	public class BtrieveDataProviderColumn : IDataProviderColumn
	{
		public BtrieveDataProviderColumn()
		{ }

		public string Name { get; set; }

		public Type DataType { get; set; }

		public int Ordinal { get; set; }

		public IDataProviderTableOrView ParentColumnHolder { get; set; }

		/// <summary>
		/// Same value as Name.
		/// </summary>
		public string TechnicalName
		{
			get { return this.Name; }
		}
	}
}
