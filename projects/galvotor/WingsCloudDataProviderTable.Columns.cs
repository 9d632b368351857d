/*
 * Turns each child node of the table's node into a column, named from its name attribute, typed
 * through ResolveClrType on its type attribute, and numbered from zero in child order; a table in
 * error yields nothing.
 */
using System.Collections.Generic;
using System.Xml;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.WingsCloud;

internal sealed partial class WingsCloudDataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
{
	public IEnumerable<IDataProviderColumn> GetDataProviderColumns()
	{
		// A table in error yields no columns at all.
		if (this.GetHasError()) yield break;
		int ColumnOrdinal = 0;
		foreach (XmlNode node in this.GetNode().ChildNodes)
		{
			WingsCloudDataProviderColumn _column = new WingsCloudDataProviderColumn();
			_column.Name = node.Attributes["name"].InnerText;
			_column.DataType = this.ResolveClrType(node.Attributes["type"].InnerText);
			_column.ParentColumnHolder = this;
			_column.Ordinal = ColumnOrdinal;
			ColumnOrdinal++;
			yield return _column;
		}
	}
}
