using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Xml;
using galvotor.Webservices.SAP.S4HANACloud;
using Laan.Sql.Parser;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// DataReader interacts with the front-end through the IDataReader interface, while fetching data from our
/// OData service with the help of the serviceHelper object and the odataQueryParser. When instantiated, the
/// data reader would go and get all the available columns from EntitySet.
/// </summary>
internal sealed class ODataSapDataReader : System.Data.IDataReader
{
    private XmlNode CurrentRecord;
    private DataTable dataTable;
    private XmlDocument xmlDocument;
    private ServiceHelper serviceHelper;
    private ODataQueryParser odataQueryParser;
    private ODataSAPS4HanaCloudConnectionObject odataConnection;
    private bool RecordsRead;
    private int odataSearchCount;

    /// <summary>
    /// Builds the reader's schema at construction; when no explicit column list is given this costs
    /// one request to the service for a single sample record.
    /// </summary>
    public ODataSapDataReader(ODataSAPS4HanaCloudConnectionObject connection, string EntitySetUri)
    {
        this.odataConnection = connection;
        ServiceHelper.AuthenticationTypeEnum authType = ServiceHelper.AuthenticationTypeEnum.APIKey;
        // Any authentication type that matches none of the three resource values falls back to the
        // API key scheme set just above.
        if (connection.AuthenticationType == Resources.AuthTypeBasic)
            authType = ServiceHelper.AuthenticationTypeEnum.BasicAuthentication;
        else if (connection.AuthenticationType == Resources.AuthTypeApiKey)
            authType = ServiceHelper.AuthenticationTypeEnum.APIKey;
        else if (connection.AuthenticationType == Resources.AuthTypeBasicPap)
            authType = ServiceHelper.AuthenticationTypeEnum.CustomHeaderAuthentication1;
        this.serviceHelper = new ServiceHelper(authType, connection.APIKey, connection.UserName, connection.Password, connection.CustomHeader1Key, connection.CustomHeader1Value);
        this.odataQueryParser = new ODataQueryParser(EntitySetUri);

        // we want to see all the columns and not selected ones...
        if (this.odataQueryParser.Select == null || this.odataQueryParser.Select.Count == 0 || this.odataQueryParser.Select.Contains(Resources.ColumnForSilentQuery))
        {
            System.Collections.Generic.List<string> tmpSelect = new System.Collections.Generic.List<string>();

            // select a silent column to speed up performance if the entire table is reuqested for its columns
            this.odataQueryParser.PageSize = 0;
            // Only one record is needed to learn the property names, so the request is limited to
            // a single result from the start.
            this.odataQueryParser.Top = 1;
            this.odataQueryParser.Skip = 0;
            // This silent column selection is replaced by an empty list straight after, so the
            // sample request sends no column selection.
            this.odataQueryParser.Select = new System.Collections.Generic.List<string> { Resources.ColumnForSilentQuery };

            // get the results for columns and initialize the table for connection...
            this.odataQueryParser.Select = new System.Collections.Generic.List<string>();
            // Throws if the service returns no records, because the loop below reads the child
            // nodes of the returned record.
            this.CurrentRecord = getFirstRecord();
            // Each child element of the sample record becomes one column, in document order, which
            // also fixes the column ordinals.
            foreach (System.Xml.XmlElement element in this.CurrentRecord.ChildNodes)
            {
                // The blacklisted metadata property is left out of both the schema and the later
                // column selection.
                if (element.Name != Resources.BlackListedPropertyForMetadata)
                {
                    this.odataQueryParser.Select.Add(element.Name);
                    // A second copy of the names is kept because the parser is recreated below and
                    // the discovered list has to survive it.
                    tmpSelect.Add(element.Name);
                }
            }

            // Built from the discovered names before the parser is reset, so the schema and the
            // later data requests use the same column order.
            this.dataTable = getSchemaTable(this.odataQueryParser.Select);

            // select all the columns for actual data to be fetched...
            this.odataQueryParser = new ODataQueryParser(EntitySetUri);
            this.odataQueryParser.Select = tmpSelect;
            // Cleared so that the first Read fetches the data page and does not continue from the
            // sample record.
            this.CurrentRecord = null; // needs to re-inistantiated...
        }
        else
        {
            // user overriden select statement is used...
            this.dataTable = getSchemaTable(this.odataQueryParser.Select);
        }

        // The count comes from the last response; with fewer than 500 matches and no page size
        // given, paging stays off (0), otherwise the default page size is 500. With an explicit
        // select nothing has been fetched yet, so the count is still 0.
        this.odataQueryParser.PageSize = (this.odataSearchCount < 500 ? (this.odataQueryParser.PageSize ?? 0) : (this.odataQueryParser.PageSize ?? 500));

        this.RecordsRead = false;
    }

    #region Implementation of IDataReader

    /// <summary>
    /// Returns the number of rows affected by the execution of the command
    /// </summary>
    /// <returns>Number of rows</returns>
    public int RecordsAffected
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Accesses columns of a row by column name
    /// </summary>
    /// <param name="name">Name of column to access</param>
    /// <returns>Value contained in the specified column</returns>
    public object this[string name]
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Accesses columns of a row by column index
    /// </summary>
    /// <param name="ordinal">Column index within the record</param>
    /// <returns>Value contained in the specified column</returns>
    public object this[int ordinal]
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Indicates whether the current record is closed already.
    /// </summary>
    public bool IsClosed
    {
        get { return false; }
    }

    /// <summary>
    /// The number of columns in a record
    /// </summary>
    public int FieldCount
    {
        // The schema table holds one row per column, so its row count is the number of fields.
        get { return this.dataTable.Rows.Count; }
    }

    /// <summary>
    /// The current nesting depth
    /// </summary>
    public int Depth
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Closes the reader; there is nothing to release
    /// </summary>
    public void Close()
    {
    }

    /// <summary>
    /// Releases the reader
    /// </summary>
    public void Dispose()
    {
        this.Close();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public bool GetBoolean(int ordinal)
    {
        // Parses the text of the node, so an absent column, which has no node, throws before any
        // parsing happens.
        return bool.Parse(GetString(ordinal));
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public byte GetByte(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public char GetChar(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public long GetChars(int ordinal, long dataIndex, char[] buffer, int bufferIndex, int length)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public IDataReader GetData(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public string GetDataTypeName(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public System.DateTime GetDateTime(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public decimal GetDecimal(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public double GetDouble(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public float GetFloat(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public System.Guid GetGuid(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public short GetInt16(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public int GetInt32(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the value of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the value</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public long GetInt64(int ordinal)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get the data type of a specified column at the current record
    /// </summary>
    /// <param name="ordinal">Index specifying the column when we want to query the data type</param>
    /// <returns>Data type corresponding to column specified by ordinal</returns>
    public Type GetFieldType(int ordinal)
    {
        // Always typeof(string), since every schema row is created with the string data type.
        return GetSchemaTable().Rows[ordinal]["DataType"] as Type;
    }

    /// <summary>
    /// Get the ordinal of the name of a specified column at the current record, finds the ordinal
    /// in the schema
    /// </summary>
    /// <param name="name">Name of the column whose ordinal we want to query</param>
    /// <returns>The ordinal of specified column</returns>
    public int GetOrdinal(string name)
    {
        // Linear search; returns -1 when no column has the given name, and the first match when
        // names repeat.
        var schema = GetSchemaTable();
        int result = -1;

        for (int i = 0; i < schema.Rows.Count; ++i)
        {
            if (schema.Rows[i]["ColumnName"] as string == name)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Get the value of a specified column at the current record, converts the column to a string
    /// </summary>
    /// <param name="ordinal">Index specifying the column</param>
    /// <returns>Value corresponding to column specified by ordinal as a string</returns>
    public string GetString(int ordinal)
    {
        // Only the first matching node is read; throws when the column is absent from the record,
        // so call IsDBNull first.
        return getColumnNode(ordinal)[0].InnerText;
    }

    /// <summary>
    /// Gets the value of a column as it is without any conversion
    /// </summary>
    /// <param name="ordinal">Index specifying the column</param>
    /// <returns>Value corresponding to column specified by ordinal</returns>
    public object GetValue(int ordinal)
    {
        // No typed conversion is done, so every value comes back as a string.
        return GetString(ordinal);
    }

    /// <summary>
    /// Get the name of a column at the specified ordinal
    /// </summary>
    /// <param name="ordinal">Index specifying the column</param>
    /// <returns>The name of the column corresponding to the ordinal</returns>
    public string GetName(int ordinal)
    {
        return GetSchemaTable().Rows[ordinal]["ColumnName"] as string;
    }

    /// <summary>
    /// The schema of the record
    /// </summary>
    /// <returns>A datatable defining the schema of other DataTable</returns>
    public DataTable GetSchemaTable()
    {
        return this.dataTable;
    }

    /// <summary>
    /// Reads all the columns of the current record
    /// </summary>
    /// <param name="values">An array to insert the results of all columns</param>
    /// <returns>The number of columns read</returns>
    public int GetValues(object[] values)
    {
        // The array has to hold at least FieldCount items; it is filled with values and never
        // sized to fit.
        for (int i = 0; i < this.FieldCount; ++i)
        {
            values[i] = this.GetValue(i);
        }
        return this.FieldCount;
    }

    /// <summary>
    /// Gets all the child node elements matching the column name
    /// </summary>
    /// <param name="ordinal">The ordinal of column we want to get the nodes for...</param>
    /// <returns>A collection of child nodes for this particular column.</returns>
    private XmlNodeList getColumnNode(int ordinal)
    {
        // The column name is used directly as an XPath expression relative to the current record.
        var xmlNodePath = this.GetSchemaTable().Rows[ordinal]["ColumnName"] as string;
        return this.CurrentRecord.SelectNodes(xmlNodePath);
    }

    /// <summary>
    /// Checks if the value for this column is dbNull or doesn't exist in odata service
    /// </summary>
    /// <param name="ordinal">The index of column we want to check</param>
    /// <returns>True if this column value is dbNull</returns>
    public bool IsDBNull(int ordinal)
    {
        // A column counts as null only when the record has no element for it; an element that is
        // present but empty is not null.
        return getColumnNode(ordinal).Count == 0;
    }

    /// <summary>
    /// Whether to continue to the next result; there is only one result set
    /// </summary>
    /// <returns>True if we have another result set to move on</returns>
    public bool NextResult()
    {
        return false;
    }

    /// <summary>
    /// Advances the data reader to the next record, fetching the next page when the current one is exhausted
    /// </summary>
    /// <returns>True if there is another record for us to traverse</returns>
    public bool Read()
    {
        // The first call fetches the first page; later calls walk sibling nodes and fetch the next
        // page once the current one runs out.
        if (!this.RecordsRead)
        {
            // With paging on, each request asks for exactly one page; with PageSize 0 the query's
            // own top value is kept and there is one request only.
            if (this.odataQueryParser.PageSize != 0)
                this.odataQueryParser.Top = this.odataQueryParser.PageSize;
            this.CurrentRecord = getFirstRecord(); // get the first record, system does not like calling reader.Read() before reader.NextResult()?
            this.RecordsRead = true;
        }
        else
        {
            // Relies on the records of a page being sibling nodes under one parent in the
            // converted XML.
            this.CurrentRecord = CurrentRecord.NextSibling;

            if (this.CurrentRecord == null && this.odataQueryParser.PageSize != 0)
            {
                // Skip starts at zero when the query gave none, so with a page size of 500 the
                // second request skips 500, the third 1000.
                if (!this.odataQueryParser.Skip.HasValue)
                    this.odataQueryParser.Skip = 0; // initialize it with zero
                this.odataQueryParser.Skip = this.odataQueryParser.Skip + this.odataQueryParser.PageSize;

                // An empty next page returns null, which ends the reading.
                this.CurrentRecord = getFirstRecord(); // go to the results from the next page
            }
        }

        // With paging off, the reader stops as soon as the single fetched page runs out.
        return (this.CurrentRecord != null);
    }

    /// <summary>
    /// Helper method to fetch the results as http from the OData service...
    /// </summary>
    /// <returns>The first record in the collection of results</returns>
    private XmlNode getFirstRecord()
    {
        galvotor.Library.Logging.Logger.Instance.Debug(Resources.InfoFromSAPS4HanaCloudDataReader + this.odataQueryParser.ToString()); // this is usefull if only '$top & $skip' were specified in the query

        var fullEntitySetPath = GetEndpoint(this.odataConnection.EndPoint) + this.odataQueryParser.ToString();

        var jsonResult = this.serviceHelper.RequestData(fullEntitySetPath, false, string.Empty);

        // Stores the total count reported by the response; the constructor uses it to decide
        // whether paging is turned on.
        this.odataSearchCount = galvotor.Library.Converters.JsonConverter.DeserializeObject<JSonResponse>(jsonResult).d.__count;

        // The JSON is converted to XML under a named root so that records can be found with XPath;
        // that root is needed because the JSON may have several top-level properties.
        var xmlResult = Newtonsoft.Json.JsonConvert.DeserializeXNode(jsonResult, Resources.Root4Json2XmlConversion);

        this.xmlDocument = new System.Xml.XmlDocument();
        this.xmlDocument.LoadXml(xmlResult.ToString());

        // Returns only the first matching node, or null when the response holds no records; later
        // records are reached through its siblings.
        return this.xmlDocument.SelectSingleNode(Resources.EntitySetXPath);
    }

    /// <summary>
    /// Always attaches a '/' to the end of endpoint
    /// </summary>
    /// <param name="endpoint">Can be a string</param>
    /// <returns>The endpoint ending with '/'</returns>
    private string GetEndpoint(string endpoint)
    {
        // Keeps the endpoint and the query string from being joined without a separator.
        if (!(endpoint.EndsWith("/")))
            endpoint += "/";
        return endpoint;
    }

    /// <summary>
    /// Helper method to generate a datatable to supply the schema of the returned results
    /// </summary>
    /// <param name="columnNames">A collection of columns in string type</param>
    /// <returns>A data table filled up with column information from the OData service</returns>
    private DataTable getSchemaTable(System.Collections.Generic.List<string> columnNames)
    {
        DataRow dr;
        // Builds a schema table in the standard ADO.NET layout with one row per column, each
        // described as an unbounded string column.
        DataTable schemaTable = new DataTable(Resources.SchemaTableName);
        schemaTable.Locale = CultureInfo.InvariantCulture;

        DataColumn ColumnName;
        DataColumn ColumnOrdinal;
        DataColumn ColumnSize;
        DataColumn IsUnique;
        DataColumn IsKey;
        DataColumn AllowDBNull;
        DataColumn IsIdentity;
        DataColumn IsAutoIncrement;
        DataColumn IsRowVersion;
        DataColumn IsHidden;
        DataColumn BaseSchemaName;
        DataColumn BaseTableName;
        DataColumn DataType;
        DataColumn ProviderSpecificDataType;
        DataColumn ProviderType;
        DataColumn NonVersionedProviderType;
        DataColumn BaseCatalogName;
        DataColumn BaseColumnName;
        DataColumn BaseServerName;
        DataColumn IsAliased;
        DataColumn IsExpression;
        DataColumn IsReadOnly;
        DataColumn IsLong;
        DataColumn NumericPrecision;
        DataColumn NumericScale;
        DataColumn DataTypeName;
        DataColumn XmlMappingName;
        DataColumn SortOrder;
        DataColumn IsFunctionOrAlias;
        DataColumn IsSortKeyDescending;
        DataColumn IsExtended;
        DataColumn KeyName;

        ColumnName = new DataColumn(SchemaTableColumn.ColumnName, typeof(System.String));
        ColumnOrdinal = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(System.Int32));
        ColumnSize = new DataColumn(SchemaTableColumn.ColumnSize, typeof(System.Int32));
        NumericPrecision = new DataColumn(SchemaTableColumn.NumericPrecision, typeof(System.Int16));
        NumericScale = new DataColumn(SchemaTableColumn.NumericScale, typeof(System.Int16));
        DataType = new DataColumn(SchemaTableColumn.DataType, typeof(System.Type));
        ProviderSpecificDataType = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(System.Type));
        ProviderType = new DataColumn(SchemaTableColumn.ProviderType, typeof(System.Int32));
        NonVersionedProviderType = new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(System.Int32));
        IsLong = new DataColumn(SchemaTableColumn.IsLong, typeof(System.Boolean));
        AllowDBNull = new DataColumn(SchemaTableColumn.AllowDBNull, typeof(System.Boolean));
        IsReadOnly = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(System.Boolean));
        IsRowVersion = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(System.Boolean));
        IsUnique = new DataColumn(SchemaTableColumn.IsUnique, typeof(System.Boolean));
        IsKey = new DataColumn(SchemaTableColumn.IsKey, typeof(System.Boolean));
        IsAutoIncrement = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(System.Boolean));
        IsHidden = new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(System.Boolean));
        BaseCatalogName = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(System.String));
        BaseSchemaName = new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(System.String));
        BaseTableName = new DataColumn(SchemaTableColumn.BaseTableName, typeof(System.String));
        BaseColumnName = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(System.String));
        BaseServerName = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(System.String));
        IsAliased = new DataColumn(SchemaTableColumn.IsAliased, typeof(System.Boolean));
        IsExpression = new DataColumn(SchemaTableColumn.IsExpression, typeof(System.Boolean));
        IsIdentity = new DataColumn(Resources.BooleanColumnInSchemaTable_IsIdentity, typeof(System.Boolean));
        DataTypeName = new DataColumn(Resources.StringColumnInSchemaTable_DataTypeName, typeof(System.String));
        XmlMappingName = new DataColumn(Resources.StringColumnInSchemaTable_XmlMappingName, typeof(System.String));
        SortOrder = new DataColumn(Resources.BooleanColumnInSchemaTable_SortOrder, typeof(System.String));
        IsFunctionOrAlias = new DataColumn(Resources.BooleanColumnInSchemaTable_IsFunctionOrAlias, typeof(System.String));
        IsSortKeyDescending = new DataColumn(Resources.BooleanColumnInSchemaTable_IsSortKeyDescending, typeof(System.String));
        IsExtended = new DataColumn(Resources.BooleanColumnInSchemaTable_IsExtended, typeof(System.Boolean));
        KeyName = new DataColumn(Resources.STringColumnInSchemaTable_KeyName, typeof(System.String));

        // Default ordinal 0 applies to rows added without one; every row built below sets its own
        // ordinal.
        ColumnOrdinal.DefaultValue = 0;
        IsLong.DefaultValue = false;

        var columns = schemaTable.Columns;
        columns.Add(ColumnName);
        columns.Add(ColumnOrdinal);
        columns.Add(ColumnSize);
        columns.Add(NumericPrecision);
        columns.Add(NumericScale);
        columns.Add(IsUnique);
        columns.Add(IsKey);
        columns.Add(BaseServerName);
        columns.Add(BaseCatalogName);
        columns.Add(BaseColumnName);
        columns.Add(BaseSchemaName);
        columns.Add(BaseTableName);
        columns.Add(DataType);
        columns.Add(AllowDBNull);
        columns.Add(ProviderType);
        columns.Add(IsAliased);
        columns.Add(IsExpression);
        columns.Add(IsIdentity);
        columns.Add(IsAutoIncrement);
        columns.Add(IsRowVersion);
        columns.Add(IsHidden);
        columns.Add(IsLong);
        columns.Add(IsReadOnly);
        columns.Add(ProviderSpecificDataType);
        columns.Add(DataTypeName);
        columns.Add(SortOrder);
        columns.Add(IsFunctionOrAlias);
        columns.Add(IsSortKeyDescending);
        columns.Add(XmlMappingName);
        columns.Add(NonVersionedProviderType);
        columns.Add(IsExtended);
        columns.Add(KeyName);


        int columnCountInService = columnNames.Count;
        // Sizes the table for the expected number of rows up front; this does not limit how many
        // rows it can hold.
        schemaTable.MinimumCapacity = columnCountInService;

        int rowIndex = 0;
        foreach (var columnName in columnNames)
        {
            dr = schemaTable.NewRow();

            // The service values are read as XML text, so every column is declared as a string
            // with maximum size.
            dr[DataType] = typeof(string);
            dr[KeyName] = Resources.STringColumnInSchemaTable_CsdlPropertyTypeName;
            dr[ColumnName] = columnName;
            dr[ColumnOrdinal] = rowIndex;
            dr[DataTypeName] = Resources.StringColumnInSchemaTable_XmlNodePaths;
            dr[ColumnSize] = Int32.MaxValue;

            schemaTable.Rows.Add(dr);
            // Marks each row as unchanged so the returned table reports no pending changes.
            dr.AcceptChanges();

            rowIndex++;
        }
        return schemaTable;
    }

    #endregion Implementation of IDataReader
}
