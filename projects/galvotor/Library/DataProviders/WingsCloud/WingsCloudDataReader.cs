/*
 * Exposes a forward-only IDataReader over an XML result that is either loaded from a file or URI,
 * or fetched by sending a SQL statement through a logged-in web service. The constructor obtains
 * the document, builds a schema table from its METADATA/TYPE elements, and points the cursor at
 * the first ROWS element. Read walks sibling ROWS elements. The supported typed getters parse the
 * text returned by GetString, which reads the current row's child element named after the column
 * held in the schema. Column order, count and CLR types all come from that one schema table, so
 * FieldCount, GetName, GetOrdinal and GetValue agree with each other.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Xml;
using galvotor.Library.Webservices;
using galvotor.Webservices.WingsCloud.WingsWeb;

namespace galvotor.Library.DataProviders.WingsCloud
{
	/// <summary>
	/// Only one result set is offered, many IDataReader members throw NotSupportedException, and
	/// IsClosed stays false even after Close.
	/// </summary>
	public class WingsCloudDataReader : IDataReader
	{
		/// <summary>
		/// Created only for the remote endpoint and null when the document is loaded directly,
		/// which is why Close checks it.
		/// </summary>
		ServiceHelper webService;
		private XmlDocument _data;
		/// <summary>
		/// Current row element; null once Read has moved past the last sibling, or from the start
		/// when the document has no ROWS element.
		/// </summary>
		private XmlNode _row;
		/// <summary>
		/// False until the first Read, so that call stays on the ROWS element found by the
		/// constructor instead of skipping it.
		/// </summary>
		private bool _isMoved = false;
		/// <summary>
		/// One row per result column in ordinal order; FieldCount, GetName, GetOrdinal,
		/// GetFieldType and GetValue all index into it.
		/// </summary>
		private DataTable m_dataTableSchema;
		
		public WingsCloudDataReader(WingsCloudConnectionObject connection, string commandText)
		{
			// The literal endpoint "WAI XML" selects local mode, where commandText is the path or
			// URI of an XML file rather than a SQL statement.
			if ( connection.Endpoint == "WAI XML" )
			{
				_data = new XmlDocument();
				_data.Load(commandText);
			}
			else			
			{
				webService = new ServiceHelper();
				WebserviceContext _webserviceContext = new WebserviceContext();
				_webserviceContext.Url = connection.Endpoint;
				webService.InitWebservice(_webserviceContext, false, string.Empty);
				// If login does not succeed, the service error is thrown before the schema is built.
				if ( webService.Login(connection.Username, connection.Password).Status == WebserviceResponseStatus.Success )
				{
					string sqlResult = string.Empty;
					// The remote call gets a Temp folder below the connection root and a name of
					// the form TEMP_yyyyMMddHHmmss_ followed by a new GUID, so two readers started
					// within the same second still get different names.
					string remoteDossierRoot = Path.Combine(connection.RootPath, @"Temp\");
					string newFilename = "TEMP_"+ DateTime.Now.ToString("yyyyMMddHHmmss") +"_"+ Guid.NewGuid().ToString();
					// On success the out parameter carries the result as XML text; on failure the
					// service's error text becomes the exception message.
					if ( webService.SendWAIFile_SqlSqlStatement(connection.RootPath, connection.DossierID, commandText, remoteDossierRoot, newFilename, out sqlResult))
					{
						_data = new XmlDocument();
						if (sqlResult.IndexOf('\u001F') > 0)
						{
							// U+001F is not allowed in XML 1.0 text, so LoadXml would throw on it;
							// each occurrence becomes a space.
							sqlResult = sqlResult.Replace('\u001F', ' ');
						}

						_data.LoadXml(sqlResult);
					}
					else
					{
						throw new Exception(webService.GetErrorAsERR());
					}
				}
				else
				{
					throw new Exception(webService.GetErrorAsERR());
				}

			}
			
			// Schema and cursor both read the same document; with no ROWS element _row is null and
			// the first Read returns false.
			m_dataTableSchema = CreateDataTableSchema(_data);
			_row = _data.SelectSingleNode("//ROWS");
		}
		
		/// <summary>
		/// Erstellt aufgrund des Metadata-Knotens im wai_xml das DataTable, das den Aufbau der Tabelle enthält.
		/// </summary>
		private DataTable CreateDataTableSchema(XmlDocument doc)
		{
			#region ------ SET UP SCHEMA TABLE COLUMNS ------
			// The columns use the standard SchemaTableColumn and SchemaTableOptionalColumn names
			// plus several extra named ones, so consumers that look up schema columns by name find
			// them; only a few are filled per row.
			DataTable schemaTable = new DataTable("SchemaTable");
			schemaTable.Locale = CultureInfo.InvariantCulture;
			DataRow dataRow;
			Type fieldType;
			DataColumn columnColumnName = new DataColumn(SchemaTableColumn.ColumnName, typeof(string));
			DataColumn columnColumnOrdinal = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int));
			DataColumn columnColumnSize = new DataColumn(SchemaTableColumn.ColumnSize, typeof(int));
			DataColumn columnColumnPrecision = new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short));
			DataColumn columnColumnScale = new DataColumn(SchemaTableColumn.NumericScale, typeof(short));
			DataColumn columnColumnType = new DataColumn(SchemaTableColumn.DataType, typeof(Type));
			DataColumn columnColumnProviderType = new DataColumn(SchemaTableColumn.ProviderType, typeof(int));
			DataColumn columnColumnProviderSpecificDataType = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type));
			DataColumn columnNonVersionedProviderType = new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(int));
			DataColumn columnColumnIsLong = new DataColumn(SchemaTableColumn.IsLong, typeof(bool));
			DataColumn columnAllowDBNull = new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool));
			DataColumn columnReadOnly = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
			DataColumn columnRowVersion = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool));
			DataColumn columnIsUnique = new DataColumn(SchemaTableColumn.IsUnique, typeof(bool));
			DataColumn columnIsKey = new DataColumn(SchemaTableColumn.IsKey, typeof(bool));
			DataColumn columnIsAutoIncrement = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
			DataColumn columnIsHidden = new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(bool));
			DataColumn columnBaseCatalogName = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string));
			DataColumn columnBaseSchemaName = new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string));
			DataColumn columnBaseTableName = new DataColumn(SchemaTableColumn.BaseTableName, typeof(string));
			DataColumn columnBaseColumnName = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string));
			DataColumn columnBaseServerName = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string));
			DataColumn columnIsAliased = new DataColumn(SchemaTableColumn.IsAliased, typeof(bool));
			DataColumn columnIsExpression = new DataColumn(SchemaTableColumn.IsExpression, typeof(bool));
			DataColumn columnIsIdentity = new DataColumn("IsIdentity", typeof(bool));
			DataColumn columnDataTypeName = new DataColumn("DataTypeName", typeof(string));
			DataColumn columnUdtAssemblyQualifiedName = new DataColumn("UdtAssemblyQualifiedName", typeof(string));
			DataColumn columnXmlSchemaCollectionDatabase = new DataColumn("XmlSchemaCollectionDatabase", typeof(string));
			DataColumn columnXmlSchemaCollectionName = new DataColumn("XmlSchemaCollectionName", typeof(string));
			DataColumn columnXmlSchemaCollectionOwningSchema = new DataColumn("XmlSchemaCollectionOwningSchema", typeof(string));
			DataColumn columnIsColumnSet = new DataColumn("IsColumnSet", typeof(bool));
			DataColumn columnCollationType = new DataColumn("CollationType", typeof(string));
			columnColumnOrdinal.DefaultValue = 0;
			// The loop never sets IsLong, so this default gives false for every column.
			columnColumnIsLong.DefaultValue = false;
			
			DataColumnCollection dataTableColumns = schemaTable.Columns;
			dataTableColumns.Add(columnColumnName);
			dataTableColumns.Add(columnColumnOrdinal);
			dataTableColumns.Add(columnColumnSize);
			dataTableColumns.Add(columnColumnPrecision);
			dataTableColumns.Add(columnColumnScale);
			dataTableColumns.Add(columnIsUnique);
			dataTableColumns.Add(columnIsKey);
			dataTableColumns.Add(columnBaseServerName);
			dataTableColumns.Add(columnBaseCatalogName);
			dataTableColumns.Add(columnBaseColumnName);
			dataTableColumns.Add(columnBaseSchemaName);
			dataTableColumns.Add(columnBaseTableName);
			dataTableColumns.Add(columnColumnType);
			dataTableColumns.Add(columnAllowDBNull);
			dataTableColumns.Add(columnColumnProviderType);
			dataTableColumns.Add(columnIsAliased);
			dataTableColumns.Add(columnIsExpression);
			dataTableColumns.Add(columnIsIdentity);
			dataTableColumns.Add(columnIsAutoIncrement);
			dataTableColumns.Add(columnRowVersion);
			dataTableColumns.Add(columnIsHidden);
			dataTableColumns.Add(columnColumnIsLong);
			dataTableColumns.Add(columnReadOnly);
			dataTableColumns.Add(columnColumnProviderSpecificDataType);
			dataTableColumns.Add(columnDataTypeName);
			dataTableColumns.Add(columnXmlSchemaCollectionDatabase);
			dataTableColumns.Add(columnXmlSchemaCollectionName);
			dataTableColumns.Add(columnXmlSchemaCollectionOwningSchema);
			dataTableColumns.Add(columnUdtAssemblyQualifiedName);
			dataTableColumns.Add(columnNonVersionedProviderType);
			dataTableColumns.Add(columnIsColumnSet);
			dataTableColumns.Add(columnCollationType);
			#endregion
			// Each METADATA/TYPE element becomes one schema row, and its position in document
			// order becomes the column ordinal.
			XmlNodeList metadata = doc.SelectNodes("//METADATA/TYPE");
			int attributesCount = metadata.Count;	 
			schemaTable.MinimumCapacity = attributesCount;
			int i = 0;
			foreach(var objItem in metadata)
			{
				string attributeName = (objItem as XmlElement).GetAttribute("name");
				string providerSpecificDataType = (objItem as XmlElement).GetAttribute("type");
				fieldType = null;				
				dataRow = schemaTable.NewRow();
				// A TYPE element without a type attribute is treated as xsd:string.
				if ((objItem as XmlElement).HasAttribute("type"))
				{
					fieldType = GetFieldType((objItem as XmlElement).GetAttribute("type"));
				}
				else
				{
					fieldType = GetFieldType("xsd:string");
				}
				
				dataRow[columnColumnType] = fieldType;
				// CollationType and DataTypeName both receive the raw type attribute text, such as
				// "xsd:dateTime", or an empty string when it is absent, while DataType holds the
				// mapped CLR type.
				dataRow[columnCollationType] = providerSpecificDataType;
				dataRow[columnColumnName] = attributeName;
				dataRow[columnColumnOrdinal] = i ;
				dataRow[columnDataTypeName] = (objItem as XmlElement).GetAttribute("type");
				// Only string columns report a size, Int32.MaxValue; other types leave ColumnSize
				// as DBNull.
				if ( fieldType == typeof(string))
				{
					dataRow[columnColumnSize] = Int32.MaxValue;
				}
				schemaTable.Rows.Add(dataRow);
				// Marks the row Unchanged so the schema table carries no pending changes.
				dataRow.AcceptChanges();
				i++;
			}
			
			return schemaTable;
		}
		
		
		/// <summary>
		/// Maps an XML Schema type to a CLR type by the lower-cased segment after the first colon:
		/// "xsd:dateTime" gives "datetime" and so DateTime?, "xsd:short" gives decimal?, and
		/// "xsd:date" stays a string. The value must contain a colon, and any name not listed
		/// raises NotSupportedException carrying that name.
		/// </summary>
		private Type GetFieldType(string attributeType)
		{
			string typeName = attributeType.Split(':')[1].ToLower();
			
			switch (typeName)
			{
				case "string":
				case "name":
				case "base64binary":
				case "date":
				case "time":
				case "byte":
				case "char":
					return typeof(string);
				case "decimal":
				case "short":
					return typeof(decimal?);
				case "double":
					return typeof(double?);
				case "boolean":
					return typeof(bool);
				case "datetime":
					return typeof(DateTime?);
				case "int":
				case "integer":
					return typeof(int?);
				case "long":
					return typeof(long?);
				default:
					throw new NotSupportedException(typeName);
			}
		}			
			
		
		
		public object this[int i] {
			get { throw new NotSupportedException(); }
		}
		
		public object this[string name] {
			get { throw new NotSupportedException(); }
		}
		
		public int Depth {
			get { throw new NotSupportedException(); }
		}
		
		/// <summary>
		/// Reports open at all times, including after Close.
		/// </summary>
		public bool IsClosed {
			get { return false; }
		}
		
		public int RecordsAffected {
			get { throw new NotSupportedException(); }
		}
		
		public int FieldCount {
			get { 
				// Counts METADATA/TYPE entries, not the child elements of the current row.
				return m_dataTableSchema.Rows.Count;
			}
		}
		
		public void Close()
		{
			// Only remote mode holds a service connection; a file-loaded reader has nothing to
			// release.
			if (webService != null)
			{
				webService.Close();
			}
		}
		
		public void Dispose()
		{
			this.Close();
		}
		
		public bool GetBoolean(int i)
		{
			// Boolean.Parse accepts only "True" or "False" in any letter case, so text such as "1"
			// throws FormatException.
			return Boolean.Parse(this.GetString(i));
		}
		
		public byte GetByte(int i)
		{
			throw new NotSupportedException();
		}
		
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			throw new NotSupportedException();
		}
		
		public char GetChar(int i)
		{
			throw new NotSupportedException();
		}
		
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			throw new NotSupportedException();
		}
		
		public IDataReader GetData(int i)
		{
			throw new NotSupportedException();
		}
		
		public string GetDataTypeName(int i)
		{
			throw new NotSupportedException();
		}
		
		public DateTime GetDateTime(int i)
		{
			return DateTime.Parse(this.GetString(i), CultureInfo.InvariantCulture);
		}
		
		public decimal GetDecimal(int i)
		{
			// Commas become dots before an invariant parse, so "3,75" yields 3.75; GetDouble and
			// GetFloat work the same way.
			return Decimal.Parse(this.GetString(i).Replace(',','.'), CultureInfo.InvariantCulture);
		}
		
		public double GetDouble(int i)
		{
			return Double.Parse(this.GetString(i).Replace(',','.'), CultureInfo.InvariantCulture);
		}
		
		/// <summary>
		/// Reads the CLR type stored in the schema; it shares its name with the private string
		/// overload used while building that schema.
		/// </summary>
		public Type GetFieldType(int i)
		{
			return this.GetSchemaTable().Rows[i]["DataType"] as Type;
		}
		
		public float GetFloat(int i)
		{
			return Single.Parse(this.GetString(i).Replace(',','.'), CultureInfo.InvariantCulture);
		}
		
		public Guid GetGuid(int i)
		{
			throw new NotSupportedException();
		}
		
		public short GetInt16(int i)
		{
			throw new NotSupportedException();
		}
		
		public int GetInt32(int i)
		{
			return Int32.Parse(this.GetString(i), CultureInfo.InvariantCulture);
		}
		
		public long GetInt64(int i)
		{
			return Int64.Parse(this.GetString(i), CultureInfo.InvariantCulture);
		}
		
		public int GetOrdinal(string name)
		{
			// Linear, case-sensitive scan of the schema's column names; the first match wins and
			// -1 is returned when none matches.
			DataTable tbl = this.GetSchemaTable();
			int retVal = -1;
			for (int i = 0; i < tbl.Rows.Count; i++)
			{
				if (tbl.Rows[i]["ColumnName"] as string == name)
				{
					retVal = i;
					break;
				}
			}
			return retVal;
		}

		public string GetString(int i)
		{
			// Takes the inner text of the first child element named like the column; with no such
			// element the list indexer yields null, and GetValue checks IsDBNull before calling
			// this.
			return this.GetNodeByOrdinal(i)[0].InnerText;
		}
		
		public object GetValue(int i)
		{
			// The switch matches on the lower-case CLR type name, using the underlying type for
			// nullable types; an absent element is returned as DBNull.
			if (this.IsDBNull(i))
			{
				return DBNull.Value;
			}
			Type columnType = m_dataTableSchema.Rows[i]["DataType"] as System.Type;
			// For an int? column the underlying Int32 gives "int32" and so GetInt32; bool is not
			// nullable, so GetUnderlyingType returns null and Boolean itself gives "boolean".
			string fieldType = (Nullable.GetUnderlyingType(columnType) ?? columnType).Name.ToLower();
			switch (fieldType)
			{
				case "string":
					return this.GetString(i);
				case "smallint":
					return this.GetInt16(i);
				case "int32":
					return this.GetInt32(i);
				case "int64":
					return this.GetInt64(i);
				case "datetime":
					return this.GetDateTime(i);
				case "decimal":
					return this.GetDecimal(i);
				case "float":
					return this.GetFloat(i);
				case "double":
					return this.GetDouble(i);
				case "boolean":
					return this.GetBoolean(i);
				default:
					// Any other type name falls back to the raw text.
					return this.GetString(i);
			}
		}
		
		public string GetName(int i)
		{
			return this.GetSchemaTable().Rows[i]["ColumnName"] as string;
		}
		
		/// <summary>
		/// Enthält ein DataSet alle sogenannten Metadaten, die SchemaInformationen enthalten, wie Datentypen von Spalten.
		/// </summary>
		/// <returns>Only information about columns.</returns>
		public DataTable GetSchemaTable() 
		{
			return this.m_dataTableSchema;
		}
		
		/// <summary>
		/// Holds all Values.
		/// </summary>
		/// <param name="values">An array of System.Object into which to copy the attribute columns.</param>
		/// <returns>The number of instances of System.Object in the array.</returns>
		public int GetValues(object[] values)
		{
			// values must hold at least FieldCount entries; absent elements are stored as DBNull.
			for (int i = 0; i < this.FieldCount; i++)
			{
				values[i] = this.GetValue(i);
			}
			return this.FieldCount;
		}
		
		#region ADDON FIX
		private XmlNodeList GetNodeByOrdinal(int i)
		{
			// The column name is evaluated as a relative XPath against the current row, selecting
			// its direct child elements of that name; more than one may match, and GetString uses
			// only the first.
			string columnName = this.GetSchemaTable().Rows[i]["ColumnName"] as string;
			return _row.SelectNodes(columnName);
		}

		#endregion
		
		public bool IsDBNull(int i)
		{
			// A column is null only when the current row has no child element of its name; an
			// empty element is not null and reads as an empty string.
			return this.GetNodeByOrdinal(i).Count == 0;
		}
		
		public bool NextResult()
		{
			// Only one result set exists.
			return false;
		}
		
		public bool Read()
		{
			// The first call keeps the row set by the constructor; each later call moves to the
			// next sibling node, and false is returned once none is left.
			if (_isMoved)
			{
				_row = _row.NextSibling;
			}
			else
			{
				_isMoved = true;
			}
			
			return _row != null;
		}
	}
}
