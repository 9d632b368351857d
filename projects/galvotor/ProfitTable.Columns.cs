/*
 * Builds column metadata for a ProfitTable from the child XML nodes of its node, read lazily as
 * the sequence is enumerated.
 */
using System.Collections.Generic;
using System.Xml;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.AfasProfit;

internal sealed partial class ProfitTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
{
    internal IEnumerable<IDataProviderColumn> GetColumns()
    {
        // A table flagged with an error yields an empty sequence.
        if (GetHasError())
            yield break;

        int ordinal = 0;
        foreach (XmlNode node in GetNode().ChildNodes)
        {
            DataProviderColumn column = new DataProviderColumn();
            // A child node without a name or type attribute throws NullReferenceException here.
            column.Name = node.Attributes["name"].InnerText;
            column.DataType = ResolveColumnType(node.Attributes["type"].InnerText);
            column.ParentColumnHolder = this;
            // Ordinals follow document order, starting at 0.
            column.Ordinal = ordinal++;

            yield return column;
        }
    }
}
