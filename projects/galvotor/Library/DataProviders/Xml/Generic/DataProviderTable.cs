/*
 * Represents a table of the generic XML data provider. Name doubles as its fully qualified and
 * technical name. The parent schema can be set freely, while FullyQualifiedName and Columns reject
 * assignment with NotSupportedException.
 */
using System;
using galvotor.Library.DataProviders;

namespace galvotor.Library.DataProviders.Xml.Generic
{
internal sealed partial class DataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
{
    private string name;

    private IDataProviderSchema parentSchema;

    public DataProviderTable()
    {
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// Returns the bare name with no schema prefix, so it always equals Name.
    /// </summary>
    public string FullyQualifiedName
    {
        get
        {
            return name;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public IDataProviderSchema ParentSchema
    {
        get
        {
            return parentSchema;
        }
        set
        {
            parentSchema = value;
        }
    }

    /// <summary>
    /// The columns GetColumns builds; they cannot be assigned.
    /// </summary>
    public System.Collections.Generic.IEnumerable<IDataProviderColumn> Columns
    {
        get
        {
            return GetColumns();
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Read-only alias of Name, so renaming the table also changes its technical name.
    /// </summary>
    public string TechnicalName
    {
        get
        {
            return Name;
        }
    }
}
}
