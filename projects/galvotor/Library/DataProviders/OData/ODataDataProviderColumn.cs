/*
 * Holds one column's metadata in plain settable properties, and TechnicalName mirrors Name, so
 * renaming the column changes both.
 */
using System;

namespace galvotor.Library.DataProviders.OData
{
	public class ODataDataProviderColumn : IDataProviderColumn, IDataProviderObject
	{
		private bool _nullable;
		private int _ordinal;

		/// <summary>
		/// Back-reference to the owning table or view, which is assigned by whoever builds the
		/// column.
		/// </summary>
		private IDataProviderTableOrView _parentColumnHolder;

		private Type _type;

		public string Name { get; set; }

		public Type DataType
		{
			get => _type;
			set => _type = value;
		}

		public int Ordinal
		{
			get => _ordinal;
			set => _ordinal = value;
		}

		public IDataProviderTableOrView ParentColumnHolder
		{
			get => _parentColumnHolder;
			set => _parentColumnHolder = value;
		}

		public string TechnicalName => Name;

		public bool Nullable
		{
			get => _nullable;
			set => _nullable = value;
		}
	}
}
