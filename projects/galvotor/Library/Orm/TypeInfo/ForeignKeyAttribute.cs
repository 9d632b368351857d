using System;

namespace galvotor.Library.Orm.TypeInfo {
	/// <summary>
	/// AllowMultiple lets one property carry several of these attributes, so it can link to more
	/// than one navigation property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class ForeignKeyAttribute : Attribute {
		private string navigationProperty;
		private int columnOrder;
		private string foreignColumn;

		/// <summary>
		/// Column order defaults to 0.
		/// </summary>
		public ForeignKeyAttribute(string navigationProperty) : this(navigationProperty, 0) { }
		/// <summary>
		/// For named arguments: TableName gives the navigation property, ForeignKeyNumber the
		/// column order.
		/// </summary>
		public ForeignKeyAttribute() : this(null, 0) { }
		public ForeignKeyAttribute(string navigationProperty, int columnOrder) {
			this.navigationProperty = navigationProperty;
			this.columnOrder = columnOrder;
		}
		public ForeignKeyAttribute(string navigationProperty, int columnOrder, string foreignColumn) {
			this.navigationProperty = navigationProperty;
			this.columnOrder = columnOrder;
			this.foreignColumn = foreignColumn;
		}

		public string NavigationProperty {
			get { return navigationProperty; }
		}

		public int ColumnOrder {
			get { return columnOrder; }
		}

		/// <summary>
		/// Null unless the three-argument constructor was used.
		/// </summary>
		public string ForeignColumn {
			get { return foreignColumn; }
		}

		/// <summary>
		/// The same as NavigationProperty, for use as a named argument.
		/// </summary>
		public string TableName {
			get { return navigationProperty; }
			set { navigationProperty = value; }
		}

		/// <summary>
		/// The same as ColumnOrder, for use as a named argument.
		/// </summary>
		public int ForeignKeyNumber {
			get { return columnOrder; }
			set { columnOrder = value; }
		}
	}
}
