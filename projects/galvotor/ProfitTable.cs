/*
 * Holds one table of the AFAS Profit provider. ProfitSchema fills in its XML node, the loaded
 * document for file sources, its name and parent schema, and an error flag and message. Name,
 * FullyQualifiedName and TechnicalName all return the same stored name.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using System.Xml;

partial class ProfitTable : IDataProviderTable
{
    #region IDataProviderTable Members

    XmlDocument xmlDocument;
    /// <summary>
    /// This is null when the table failed to load, and GetErrorMessage then holds the exception
    /// message.
    /// </summary>
    XmlNode xmlNode;
    string tableName;
    bool hasError;
    string errorMessage;
    IDataProviderSchema schemaHolder;

    public XmlDocument GetDocument()
    {
        return xmlDocument;
    }

    internal void SetDocument(XmlDocument document)
    {
        xmlDocument = document;
    }

    public XmlNode GetNode()
    {
        return xmlNode;
    }

    internal void SetNode(XmlNode node)
    {
        xmlNode = node;
    }

    public string Name
    {
        get
        {
            return tableName;
        }
        set
        {
            tableName = value;
        }
    }

    public string FullyQualifiedName
    {
        get
        {
            return tableName;
        }
        // Renaming goes only through Name, so any assignment to FullyQualifiedName throws.
        set
        {
            throw new NotSupportedException();
        }
    }

    public bool GetHasError()
    {
        return hasError;
    }

    public void SetHasError(bool value)
    {
        hasError = value;
    }

    public string GetErrorMessage()
    {
        return errorMessage;
    }

    public void SetErrorMessage(string value)
    {
        errorMessage = value;
    }

    public IDataProviderSchema ParentSchema
    {
        get
        {
            return schemaHolder;
        }
        set
        {
            schemaHolder = value;
        }
    }

    public IEnumerable<IDataProviderColumn> Columns
    {
        get
        {
            // The column definitions are the xs:element children (name and type attributes) of
            // the node, as GetColumns reads them.
            return GetColumns();
        }
        set
        { throw new NotSupportedException(); }
    }

    Type ResolveColumnType(string p_Type)
    {
        // The type text is split at the colon and the part after it is lowercased, e.g.
        // "xs:dateTime" gives "datetime" and so DateTime?. Text with no colon has no index 1 and
        // throws IndexOutOfRangeException.
        switch (p_Type.Split(':')[1].ToLower())
        {
            // Boolean maps to non-nullable Boolean, while the numeric and date types map to
            // nullable forms.
            case "boolean": return typeof(Boolean);
            case "decimal": return typeof(Decimal?);
            case "float": return typeof(Double?);
            case "date":
            case "datetime": return typeof(DateTime?);
            case "int": return typeof(Int32?);
            case "long": return typeof(Int64?);
            case "string": return typeof(String);
            // Any other type name, such as "xs:short", is rejected here.
            default:
                throw new NotSupportedException();
        }
    }

    public string TechnicalName
    {
        get
        {
            return Name;
        }
    }
    #endregion
}
