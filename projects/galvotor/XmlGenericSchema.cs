/*
 * Exposes the schema of an XML generic data source. The table list is rebuilt from the database's
 * connection string each time Tables is read, views are always empty, and setting either list
 * throws.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic;

internal sealed class XmlGenericSchema : IDataProviderSchema, IDataProviderObject
{
    private List<IDataProviderTable> tables;

    public IDataProviderDatabase Database { get; set; }
    public string TechnicalName { get { return Name; } }
    public string Name { get; set; }
    public IEnumerable<IDataProviderTable> Tables
    {
        get
        {
            tables = new List<IDataProviderTable>();

            var builder = new XmlGenericConnectionStringBuilder();
            builder.ConnectionString = Database.DataProvider.ConnectionString;

            // Only the NetSuite saved search mode yields a table, a single one named from a
            // resource string; every other mode gives an empty list.
            if (builder.GetConnectionObject().Mode == XmlGenericConnectionObject.XmlGenericMode.NetSuite_SavedSearch)
            {
                var table = new DataProviderTable();
                table.Name = StringResources.GetString(-373323290);
                table.ParentSchema = this;
                tables.Add(table);
            }
            return tables;
        }
        set
        {
            throw new NotImplementedException();
        }
    }
    public IEnumerable<IDataProviderView> Views
    {
        get
        {
            return new List<IDataProviderView>();
        }
        set
        {
            throw new NotImplementedException();
        }
    }
}
