/*
 * Implements the IDataRecord and IDataReader members of the XML reader on top of a schema table
 * built from the field definitions. CreateSchemaTable runs from InitXmlDocumentDataReader, and
 * FieldCount, GetName, GetOrdinal and GetFieldType all read that table, so they need it to have
 * run first. The typed getters fetch the current record's value through GetValue and cast it.
 * Close drops the document and the schema table together.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Data.Common;

namespace galvotor.Library.DataReaders.Xml.Generic
{
  public partial class XmlDocumentDataReader
  {
    /// <summary>
    /// Clearing the initialized flag makes the next Read load the source again, but the
    /// schema-based members have no table until InitXmlDocumentDataReader runs again.
    /// </summary>
    public void Close()
    {
      this.document = null;
      this._ReaderInitialized = false;
      this._SchemaTable = null;
    }
    /// <summary>
    /// Adds one schema row per field definition, in list order, so a row's index equals the ordinal
    /// GetValue uses. Only data type, nullability, path type, path, name, ordinal, type name and,
    /// for strings, size are filled; the other columns keep their default or stay null.
    /// </summary>
    public DataTable CreateSchemaTable()
    {
      // Build Schema-Table
      DataRow row;
      Type type;

      DataTable schemaTable = new DataTable("SchemaTable");
      // An invariant locale keeps string comparisons on this table independent of the machine's
      // culture.
      schemaTable.Locale = CultureInfo.InvariantCulture;

      DataColumn schemaNameColumn = new DataColumn(SchemaTableColumn.ColumnName, typeof(string));
      DataColumn ordinalColumn = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int));
      ordinalColumn.DefaultValue = 0;

      DataColumn lengthColumn = new DataColumn(SchemaTableColumn.ColumnSize, Type.GetType("System.Int32"));
      DataColumn precisionColumn = new DataColumn(SchemaTableColumn.NumericPrecision, Type.GetType("System.Int16"));
      DataColumn scaleColumn = new DataColumn(SchemaTableColumn.NumericScale, Type.GetType("System.Int16"));
      DataColumn dataTypeColumn = new DataColumn(SchemaTableColumn.DataType, Type.GetType("System.Type"));
      DataColumn providerTypeColumn = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, Type.GetType("System.Type"));
      DataColumn nonVersionedProviderTypeColumn = new DataColumn(SchemaTableColumn.NonVersionedProviderType, Type.GetType("System.Int32"));
      DataColumn providerTypeCodeColumn = new DataColumn(SchemaTableColumn.ProviderType, typeof(int));
      DataColumn isLongColumn = new DataColumn(SchemaTableColumn.IsLong, Type.GetType("System.Boolean"));
      isLongColumn.DefaultValue = false;
      DataColumn isNullableColumn = new DataColumn(SchemaTableColumn.AllowDBNull, Type.GetType("System.Boolean"));
      DataColumn isReadOnlyColumn = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, Type.GetType("System.Boolean"));
      DataColumn isRowVersionColumn = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, Type.GetType("System.Boolean"));
      DataColumn isUniqueColumn = new DataColumn(SchemaTableColumn.IsUnique, Type.GetType("System.Boolean"));
      DataColumn isKeyColumn = new DataColumn(SchemaTableColumn.IsKey, Type.GetType("System.Boolean"));
      DataColumn isAutoIncrementColumn = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, Type.GetType("System.Boolean"));
      DataColumn isHiddenColumn = new DataColumn(SchemaTableOptionalColumn.IsHidden, Type.GetType("System.Boolean"));
      DataColumn baseCatalogNameColumn = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, Type.GetType("System.String"));
      DataColumn baseSchemaNameColumn = new DataColumn(SchemaTableColumn.BaseSchemaName, Type.GetType("System.String"));
      DataColumn baseTableNameColumn = new DataColumn(SchemaTableColumn.BaseTableName, Type.GetType("System.String"));
      DataColumn baseColumnNameColumn = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string));
      DataColumn baseServerNameColumn = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string));
      DataColumn isAliasedColumn = new DataColumn(SchemaTableColumn.IsAliased, Type.GetType("System.Boolean"));
      DataColumn isExpressionColumn = new DataColumn(SchemaTableColumn.IsExpression, Type.GetType("System.Boolean"));
      DataColumn isIdentityColumn = new DataColumn("IsIdentity", Type.GetType("System.Boolean"));

      // These columns have no framework name constant. DataTypeSchema and TypeName end up holding
      // the field's path type and source path.
      DataColumn dataTypeNameColumn = new DataColumn("DataTypeName", typeof(string));
      DataColumn udtAssemblyQualifiedNameColumn = new DataColumn("UdtAssemblyQualifiedName", typeof(string));
      DataColumn isColumnSetColumn = new DataColumn("IsColumnSet", typeof(bool));
      DataColumn dataTypeSchemaColumn = new DataColumn("DataTypeSchema", typeof(string));
      DataColumn typeNameColumn = new DataColumn("TypeName", typeof(string));

      DataColumnCollection columns = schemaTable.Columns;

      columns.Add(schemaNameColumn);
      columns.Add(ordinalColumn);
      columns.Add(lengthColumn);
      columns.Add(precisionColumn);
      columns.Add(scaleColumn);
      columns.Add(isUniqueColumn);
      columns.Add(isKeyColumn);
      columns.Add(baseServerNameColumn);
      columns.Add(baseCatalogNameColumn);
      columns.Add(baseColumnNameColumn);
      columns.Add(baseSchemaNameColumn);
      columns.Add(baseTableNameColumn);
      columns.Add(dataTypeColumn);
      columns.Add(isNullableColumn);
      columns.Add(providerTypeCodeColumn);
      columns.Add(isAliasedColumn);
      columns.Add(isExpressionColumn);
      columns.Add(isIdentityColumn);
      columns.Add(isAutoIncrementColumn);
      columns.Add(isRowVersionColumn);
      columns.Add(isHiddenColumn);
      columns.Add(isLongColumn);
      columns.Add(isReadOnlyColumn);
      columns.Add(providerTypeColumn);
      columns.Add(dataTypeNameColumn);
      columns.Add(udtAssemblyQualifiedNameColumn);
      columns.Add(nonVersionedProviderTypeColumn);
      columns.Add(isColumnSetColumn);
      columns.Add(dataTypeSchemaColumn);
      columns.Add(typeNameColumn);

      int count = this._XmlSource.Fields.Count;

      // Just to Make this a bit less time-taking on inserts..
      schemaTable.MinimumCapacity = count;

      int ordinal = 0;
      // Fill in the information.
      foreach (XmlFieldDefinition field in this._XmlSource.Fields)
      {

        // Setting the type to None also sets the field's XmlValueConverter to null, so the column
        // becomes a string and GetValue returns InnerText. This changes the shared field
        // definitions themselves, not only the schema.
        if (this._XmlSource.ImportAsText)
        {
          field.XmlValueConverterType = XmlFieldDefinition.XmlNodeValueConverterTypeEnum.None;
        }

        type = typeof(string);

        if (field.XmlValueConverter != null)
        {
          type = field.XmlValueConverter?.Type;
        }

        // Covers a converter whose Type is null, so the DataType column is never left empty.
        if (type == null)
        {
          type = typeof(string);
        }

        // Nullable types are unwrapped: a converter type of int? is recorded as int. Nulls are
        // still reported through AllowDBNull being true.
        type = Nullable.GetUnderlyingType(type) ?? type;


        row = schemaTable.NewRow();
        row[dataTypeColumn] = type;
        row[isNullableColumn] = true;
        // Stored as the enum member name, e.g. "Xpath".
        row[dataTypeSchemaColumn] = field.SourcePathType.ToString();
        row[typeNameColumn] = field.SourceXPath;
        // Map Required values..
        row[schemaNameColumn] = field.ColumnAlias;
        row[ordinalColumn] = ordinal;
        row[dataTypeNameColumn] = type.Name;

        if (type == typeof(String))
        {
          // Only string columns get a size; for other types ColumnSize stays null.
          row[lengthColumn] = Int32.MaxValue;
        }
        schemaTable.Rows.Add(row);
        // Marks the row Unchanged, so the table carries no pending additions.
        row.AcceptChanges();
        ordinal++;
      }
      return schemaTable;
    }

    object IDataRecord.this[int i]
    {
      get { return GetValue(i); }
    }
    object IDataRecord.this[string name]
    {
      // An unknown name makes GetOrdinal return -1, and GetValue then indexes the field list with
      // -1, which throws.
      get { return GetValueByName(name); }
    }

    int IDataReader.Depth
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public bool IsClosed
    {
      get { return false; }
    }

    int IDataReader.RecordsAffected
    {
      get
      {
        throw new NotImplementedException();
      }
    }


    public int FieldCount
    {
      // Counts schema rows, which equals the number of field definitions at initialization; a null
      // table (before init or after Close) throws here.
      get { return this._SchemaTable.Rows.Count; }
    }

    public XmlFileDefinition FileDefinition
    {
      get { return _XmlFileDefinition; }
    }

    /// <summary>
    /// Stored apart from _XmlSource; reading and the schema use the definition given to
    /// InitXmlDocumentDataReader, not this one.
    /// </summary>
    internal void SetFileDefinition(XmlFileDefinition value)
    {
      _XmlFileDefinition = value;
    }

    void IDisposable.Dispose()
    {
      this.Close();
    }

    bool IDataRecord.GetBoolean(int i)
    {
      throw new NotImplementedException();
    }

    byte IDataRecord.GetByte(int i)
    {
      throw new NotImplementedException();
    }

    long IDataRecord.GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
    {
      throw new NotImplementedException();
    }

    char IDataRecord.GetChar(int i)
    {
      throw new NotImplementedException();
    }

    long IDataRecord.GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
    {
      throw new NotImplementedException();
    }

    IDataReader IDataRecord.GetData(int i)
    {
      throw new NotImplementedException();
    }

    string IDataRecord.GetDataTypeName(int i)
    {
      throw new NotImplementedException();
    }

    DateTime IDataRecord.GetDateTime(int i)
    {
      // The typed getters unbox GetValue's result directly. The value must already be exactly that
      // type, so a decimal column read with GetDouble throws InvalidCastException. A missing node
      // (null) throws NullReferenceException for these value types.
      return (DateTime)this.GetValue(i);
    }

    public decimal GetDecimal(int i)
    {
      return (decimal)this.GetValue(i);
    }

    public double GetDouble(int i)
    {
      return (double)this.GetValue(i);
    }

    Type IDataRecord.GetFieldType(int i)
    {
      DataTable myTable = this.GetSchemaTable();
      // Returns the unwrapped type stored by CreateSchemaTable, so an int? converter reports int.
      object value = myTable.Rows[i]["DataType"];
      return value as Type;
    }

    float IDataRecord.GetFloat(int i)
    {
      throw new NotImplementedException();
    }

    Guid IDataRecord.GetGuid(int i)
    {
      throw new NotImplementedException();
    }

    short IDataRecord.GetInt16(int i)
    {
      throw new NotImplementedException();
    }

    int IDataRecord.GetInt32(int i)
    {
      return (int)this.GetValue(i);
    }

    public long GetInt64(int i)
    {
      return (long)this.GetValue(i);
    }

    public string GetName(int i)
    {
      DataTable myTable = this.GetSchemaTable();
      // Returns the field's ColumnAlias as stored in the schema row.
      return myTable.Rows[i]["ColumnName"] as string;
    }

    /// <summary>
    /// return the index for a given name
    /// </summary>
    public int GetOrdinal(string name)
    {
      // A linear, case-sensitive scan. With duplicate aliases the first row wins; with no match
      // the result is -1.
      DataTable myTable = this.GetSchemaTable();
      int ordinal = -1;
      for (int i = 0; i < myTable.Rows.Count; i++)
      {
        string colName = myTable.Rows[i]["ColumnName"] as string;
        if (colName == name)
        {
          ordinal = i;
          break;
        }
      }

      return ordinal;
    }

    public DataTable GetSchemaTable()
    {
      return _SchemaTable;
    }

    public string GetString(int i)
    {
      // A missing node yields null here rather than throwing, because null casts to string.
      return (string)this.GetValue(i);
    }


    public bool IsDBNull(int i)
    {
      // True only when GetValue yields null, i.e. the node was not found. This reads the field
      // once, and GetValues then reads it a second time.
      return GetValue(i) == null;
    }

    public bool NextResult()
    {
      // The reader exposes a single result set.
      return false;
    }


  }


}
