using System;

namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// refers to a column
	/// </summary>
	public interface IDataProviderColumn : IDataProviderObject
	{
        /// <summary>
        /// name for the column
        /// </summary>
		string Name { get; set; }

        /// <summary>
        /// the data type for this column
        /// </summary>
        Type DataType { get; set; }

		/// <summary>
		/// the ordinal position of this column relative to the rest of the columns
		/// in a row
		/// </summary>
		Int32 Ordinal { get; set; }

		/// <summary>
		/// returns the column holder this column belongs to
		/// </summary>
		IDataProviderTableOrView ParentColumnHolder { get; set; }
	}
}
