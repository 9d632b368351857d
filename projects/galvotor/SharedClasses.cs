/*
 * Simple metadata holders for a data provider's catalog: a database owns schemas, a schema exposes
 * tables and views, and a column records its name, type, ordinal and parent. The database builds a
 * default schema that links back to it. The schema always reports no tables and no views.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers;

internal sealed class ProviderDatabase : IDataProviderDatabase
{
    private string _Name;
    private IEnumerable<IDataProviderSchema> _Schemas;
    private IDataProvider _DataProvider;

    public ProviderDatabase()
    {

    }

    public string Name { get { return _Name; } set { _Name = value; } }

    public IEnumerable<IDataProviderSchema> Schemas
    {
        // On first read, when no list was set, one schema is created with Database pointing back
        // to this instance, and that same list is returned on later reads.
        get { return _Schemas ?? (_Schemas = new List<IDataProviderSchema> { new ProviderSchema { Database = this } }); }
        set { _Schemas = value; }
    }

    public IDataProvider DataProvider { get { return _DataProvider; } set { _DataProvider = value; } }
    public string TechnicalName { get { return Name; } }
}

internal sealed class ProviderSchema : IDataProviderSchema
{
    private string _Name;
    private List<IDataProviderTable> _Tables;
    private IDataProviderDatabase _Database;

    public ProviderSchema()
    {

    }

    public string Name { get { return _Name; } set { _Name = value; } }

    public IEnumerable<IDataProviderTable> Tables
    {
        get
        {
            // A new empty list replaces the field on every read, so earlier results are not kept
            // and the schema shows no tables.
            _Tables = new List<IDataProviderTable>();
            return _Tables;
        }
        set { throw new System.NotSupportedException(); }
    }

    public IEnumerable<IDataProviderView> Views { get { return new List<IDataProviderView>(); } set { throw new System.NotSupportedException(); } }
    public IDataProviderDatabase Database { get { return _Database; } set { _Database = value; } }
    /// <summary>
    /// This throws, while the database and column versions return Name.
    /// </summary>
    public string TechnicalName { get { throw new System.NotSupportedException(); } }
}

internal sealed class ProviderColumn : IDataProviderColumn
{
    private string _Name;
    private System.Type _DataType;
    private int _Ordinal;
    private IDataProviderTableOrView _ParentColumnHolder;


    public ProviderColumn()
    {

    }

    public string Name{ get{return _Name;}set{_Name=value;}}
    public System.Type DataType{ get{return _DataType;}set{_DataType=value;}}
    public int Ordinal{ get{return _Ordinal;}set{_Ordinal=value;}}
    public IDataProviderTableOrView ParentColumnHolder{ get{return _ParentColumnHolder;}set{_ParentColumnHolder=value;}}
    public string TechnicalName { get { return Name; } }
}
