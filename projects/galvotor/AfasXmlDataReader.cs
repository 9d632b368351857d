using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using galvotor.Library.BaseObjects;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Library.Logging;
using galvotor.Webservices.AFAS.Profit;

/// <summary>
/// Forward-only reader over a ProfitTable that keeps one parsed batch in memory and fetches the
/// next batch when the current one is used up.
/// </summary>
internal sealed class AfasXmlDataReader : IDataReader
{
	private ProfitTable DataProviderTable { get; }

	private XmlNode XmlNode { get; set; }

	private DataTable SchemaTable { get; }

	/// <summary>
	/// Maps a column name to its schema row, so GetValues can find the ordinal and type of each XML
	/// child element by name.
	/// </summary>
	private Dictionary<string, DataRow> Cache { get; }

	// The current record index.
	private int recordsProcessed = 0;
	// The maximum number of records to read.
	private int recordsInResult = -1;

	private bool UseLocalData { get; }

	// Profit specific
	private ServiceHelper FProfitWebService { get; set; }
	private string ProfitEndpoint { get; }
	private string ProfitToken { get; }
	private XmlDocument DataSet { get; set; }
	/// <summary>
	/// Batch size per request; stays 1000 when the PageSize setting is missing or cannot be
	/// converted.
	/// </summary>
	private int RecordPacketLimit { get; } = 1000;
	/// <summary>
	/// Number of Read calls made since the last batch was loaded; reaching RecordPacketLimit
	/// triggers the next request.
	/// </summary>
	private int NumberOfRecordsInSubset { get; set; } = 0;
	/// <summary>
	/// Skip offset for the next request, i.e. the total number of records in batches already used.
	/// </summary>
	private int RecordsDownloaded { get; set; } = 0;
	private List<AfasProfitDataProviderFilter> Filters { get; }

	public AfasXmlDataReader(ProfitTable LDataProviderTable, List<string> LColumnNames = null, int LLimitRecords = -1, bool LUseLocalData = false, List<AfasProfitDataProviderFilter> LFilters = null)
	{
		// Tables flagged with virtual fields are rejected here, before any schema is built or
		// request sent.
		if (LDataProviderTable.GetHasError())
			throw new AfasDataProviderException("The table \"" + LDataProviderTable.Name + "\" contains fields that are virtual (not represented in the database) and therefore cannot be queried: " + LDataProviderTable.GetErrorMessage() + ".");

		DataProviderTable = LDataProviderTable;
		recordsInResult = LLimitRecords;
		UseLocalData = LUseLocalData;
		Filters = LFilters;

		SchemaTable = new DataTable(DataProviderTable.Name);
		SchemaTable.Columns.Add("ColumnName", typeof(string));
		SchemaTable.Columns.Add("Ordinal", typeof(int));
		SchemaTable.Columns.Add("ColumnSize", typeof(int));
		SchemaTable.Columns.Add("DataType", typeof(Type));
		SchemaTable.Columns.Add("AllowDBNull", typeof(bool));
		SchemaTable.Columns.Add("IsUnique", typeof(bool));

		// We need to read all columns anyway, because we need all of them as a result!
		if (LColumnNames == null)
		{
			// With no column list the source ordinals are kept, so values[] in GetValues must be
			// as long as the highest ordinal plus one.
			foreach (var column in DataProviderTable.Columns)
			{
				var dataRow = SchemaTable.NewRow();
				dataRow["ColumnName"] = column.Name;
				dataRow["Ordinal"] = column.Ordinal;
				dataRow["ColumnSize"] = int.MaxValue;
				dataRow["DataType"] = Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
				dataRow["AllowDBNull"] = true;
				dataRow["IsUnique"] = true;
				SchemaTable.Rows.Add(dataRow);
			}
		}
		else
		{
			// With a column list, ordinals follow the order of LColumnNames, not the table's own
			// order.
			var lOrdinal = 0;
			foreach (var columnName in LColumnNames)
			{
				try
				{
					// Single throws InvalidOperationException both for a missing name and for a
					// duplicate name, and both end up in the "does not exist" message.
					var lDataProviderColumn = DataProviderTable.Columns.Where(c => c.Name == columnName).Single();

					var dataRow = SchemaTable.NewRow();
					dataRow["ColumnName"] = lDataProviderColumn.Name;
					dataRow["Ordinal"] = lOrdinal++;
					dataRow["ColumnSize"] = int.MaxValue;
					dataRow["DataType"] = Nullable.GetUnderlyingType(lDataProviderColumn.DataType) ?? lDataProviderColumn.DataType;
					dataRow["AllowDBNull"] = true;
					dataRow["IsUnique"] = true;
					SchemaTable.Rows.Add(dataRow);
				}
				catch (InvalidOperationException e)
				{
					throw new AfasDataProviderException("The column \"" + columnName + "\" does not exist in the table \"" + LDataProviderTable.Name + "\". Available columns in the table: " + string.Join(", ", LDataProviderTable.Columns.Select(x => x.Name)));
				}
			}
		}

		if (UseLocalData)
		{
			// Positions on the first child of the root element; Read moves to the next sibling
			// before the first row is returned.
			XmlNode = DataProviderTable.GetDocument().FirstChild.FirstChild;
		}
		else
		{
			FProfitWebService = new ServiceHelper();
			var _connectionstring = new AfasProfitConnectionStringBuilder() { ConnectionString = LDataProviderTable.ParentSchema.Database.DataProvider.ConnectionString };
			ProfitEndpoint = _connectionstring.ProfitEndpoint;
			ProfitToken = _connectionstring.ProfitToken;
			try
			{
				// Conversion errors leave the default batch size of 1000; for example a value of
				// 10 becomes 25 and 9000 becomes 5000.
				var pageSize = Convert.ToInt32(_connectionstring["PageSize"]);
				if (pageSize < 25)
					pageSize = 25;
				if (pageSize > 5000)
					pageSize = 5000;
				RecordPacketLimit = pageSize;
			}
			catch
			{
				// no need
			}

			var filters = GetFilterString(LFilters);

			var limitRecords = RecordPacketLimit;

			// The first request never asks for more than the record limit; for example a limit of
			// 300 with a batch size of 1000 requests 300.
			if (LLimitRecords > -1)
				limitRecords = Math.Min(RecordPacketLimit, LLimitRecords);

			var xml = FProfitWebService.GetData(ProfitEndpoint, new ProxyConfig(), ProfitToken, LDataProviderTable.Name, filters, 0, limitRecords);

			DataSet = new XmlDocument();
			DataSet.LoadXml(xml);
			// As with local data, this node sits before the first record, because Read advances to
			// the next sibling first.
			XmlNode = DataSet.FirstChild.FirstChild;
		}
		// A repeated column name in LColumnNames makes Add throw ArgumentException here.
		Cache = new Dictionary<string, DataRow>();
		foreach (var row in SchemaTable.Rows)
		{
			var lRow = row as DataRow;
			Cache.Add(lRow["ColumnName"] as string, lRow);
		}
	}

	/// <summary>
	/// Returns an empty string when filters is null, so requests are then sent without options or
	/// filters.
	/// </summary>
	private string GetFilterString(List<AfasProfitDataProviderFilter> filters)
	{
		string retval = string.Empty;

		// An empty but non-null list still produces the option prefix and the trailing Employee
		// term.
		if (filters != null)
		{
			retval = "[Options][RowCount]=true ";

			retval += string.Format("[Skip]={0} ", 1);

			foreach (var filter in filters)
			{
				if (filter.Operator == "IsEmpty" || filter.Operator == "IsNotEmpty")
					retval += "And[" + filter.FieldId + "] " + filter.Operator + " ";
				else
					retval += "And[" + filter.FieldId + "] " + filter.Operator + " \"" + filter.Value + "\" ";
			}
			retval += "And ";
			retval += "And [Employee] = \"\" ";
		}
		return retval;
	}

	#region Interface implementation(s)

	public object this[int columnIndex] => throw new NotImplementedException();

	public object this[string columnName] => throw new NotImplementedException();
	#endregion

	public int Depth => throw new NotImplementedException();

	/// <summary>
	/// Always reports open, even after Close.
	/// </summary>
	public bool IsClosed => false;

	public int RecordsAffected => throw new NotImplementedException();

	/// <summary>
	/// Counts only the selected columns, not every column of the table.
	/// </summary>
	public int FieldCount => SchemaTable.Rows.Count;
	#region Implementation of IDisposable

	public void Close()
	{
		// No web service helper exists in local mode, so it is closed only when remote.
		if(!UseLocalData)
			FProfitWebService.Close();
	}

	public void Dispose()
	{
		Close();
	}

	#endregion
	#region Implementation of IDataRecord

	/// <inheritdoc />
	/// <summary>
	/// Gets the value of the specified column as a Boolean.
	/// </summary>
	/// <returns>
	/// The value of the column.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public bool GetBoolean(int i)
	{
		// Throws when the element is missing, because GetString indexes the first matching node.
		return bool.Parse(GetString(i));
	}

	/// <summary>
	/// Gets the 8-bit unsigned integer value of the specified column.
	/// </summary>
	/// <returns>
	/// The 8-bit unsigned integer value of the specified column.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public byte GetByte(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Reads a stream of bytes from the specified column, starting at location indicated by <paramref name="fieldOffset"/>, into the buffer, starting at the location indicated by <paramref name="bufferoffset"/>.
	/// </summary>
	/// <returns>
	/// The actual number of bytes read.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><param name="fieldOffset">The index within the field from which to begin the read operation. </param><param name="buffer">The buffer into which to read the stream of bytes. </param><param name="bufferoffset">The index for <paramref name="buffer"/> to begin the read operation. </param><param name="length">The maximum length to copy into the buffer. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the character value of the specified column.
	/// </summary>
	/// <returns>
	/// The character value of the specified column.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public char GetChar(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Reads a stream of characters from the specified column, starting at location indicated by <paramref name="fieldoffset"/>, into the buffer, starting at the location indicated by <paramref name="bufferoffset"/>.
	/// </summary>
	/// <returns>
	/// The actual number of characters read.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><param name="fieldoffset">The index within the row from which to begin the read operation. </param><param name="buffer">The buffer into which to read the stream of bytes. </param><param name="bufferoffset">The index for <paramref name="buffer"/> to begin the read operation. </param><param name="length">The maximum length to copy into the buffer. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Returns an <see cref="T:System.Data.IDataReader"/> for the specified column ordinal.
	/// </summary>
	/// <returns>
	/// An <see cref="T:System.Data.IDataReader"/>.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public IDataReader GetData(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the data type information for the specified field.
	/// </summary>
	/// <returns>
	/// A string representing the data type of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public string GetDataTypeName(int i)
	{
		// We're not using this!
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the date and time data value of the specified field.
	/// </summary>
	/// <returns>
	/// The date and time data value of the spcified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public DateTime GetDateTime(int i)
	{
		// Parsing uses the invariant culture, so text must not depend on the local date format.
		return DateTime.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gets the fixed-position numeric value of the specified field.
	/// </summary>
	/// <returns>
	/// The fixed-position numeric value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public decimal GetDecimal(int i)
	{
		return decimal.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gets the double-precision floating point number of the specified field.
	/// </summary>
	/// <returns>
	/// The double-precision floating point number of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public double GetDouble(int i)
	{
		return double.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gets the <see cref="T:System.Type"/> information corresponding to the type of <see cref="T:System.Object"/> that would be returned from <see cref="M:System.Data.IDataRecord.GetValue(System.Int32)"/>.
	/// </summary>
	/// <returns>
	/// The <see cref="T:System.Type"/> information corresponding to the type of <see cref="T:System.Object"/> that would be returned from <see cref="M:System.Data.IDataRecord.GetValue(System.Int32)"/>.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public Type GetFieldType(int i)
	{
		// Returns the underlying non-nullable type that the constructor stored.
		return this.GetSchemaTable().Rows[i]["DataType"] as Type;
	}

	/// <summary>
	/// Gets the single-precision floating point number of the specified field.
	/// </summary>
	/// <returns>
	/// The single-precision floating point number of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public float GetFloat(int i)
	{
		return float.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Returns the GUID value of the specified field.
	/// </summary>
	/// <returns>
	/// The GUID value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public Guid GetGuid(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the 16-bit signed integer value of the specified field.
	/// </summary>
	/// <returns>
	/// The 16-bit signed integer value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public short GetInt16(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the 32-bit signed integer value of the specified field.
	/// </summary>
	/// <returns>
	/// The 32-bit signed integer value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public int GetInt32(int i)
	{
		return int.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gets the 64-bit signed integer value of the specified field.
	/// </summary>
	/// <returns>
	/// The 64-bit signed integer value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public long GetInt64(int i)
	{
		return long.Parse(GetString(i), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gets the column ordinal given the name of the column.
	/// </summary>
	/// <returns>
	/// The zero-based column ordinal.
	/// </returns>
	/// <param name="name">The name of the column. </param><exception cref="T:System.IndexOutOfRangeException">The <paramref name="name"/> passed was not a valid column name.</exception><filterpriority>1</filterpriority>
	public int GetOrdinal(string name)
	{
		// Linear search; returns -1 for an unknown name instead of throwing
		// IndexOutOfRangeException.
		var dataTable = this.GetSchemaTable();

		var ordinal = -1;
		for (var i = 0; i < dataTable.Rows.Count; i++)
		{
			if (dataTable.Rows[i]["ColumnName"] as string == name)
			{
				ordinal = i;
				break;
			}
		}

		return ordinal;
	}

	/// <summary>
	/// Gets the string value of the specified field.
	/// </summary>
	/// <returns>
	/// The string value of the specified field.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.InvalidCastException">The specified cast is not valid. </exception><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public string GetString(int i)
	{
		// Throws when the element is absent; call IsDBNull first, which checks for zero matching
		// nodes.
		return GetNodesForColumnAtSchemaIndex(i)[0].InnerText;
	}

	/// <summary>
	/// Returns the value of the specified field.
	/// </summary>
	/// <returns>
	/// The <see cref="T:System.Object"/> which will contain the field value upon return.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public object GetValue(int i)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Gets the name for the field to find.
	/// </summary>
	/// <returns>
	/// The name of the field or the empty string (""), if there is no value to return.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public string GetName(int i)
	{
		var dataTable = this.GetSchemaTable();
		return dataTable.Rows[i]["ColumnName"] as string;
	}

	/// <summary>
	/// Returns a <see cref="T:System.Data.DataTable"/> that describes the column metadata of the <see cref="T:System.Data.IDataReader"/>.
	/// </summary>
	/// <returns>
	/// A <see cref="T:System.Data.DataTable"/> that describes the column metadata.
	/// </returns>
	/// <exception cref="T:System.InvalidOperationException">The <see cref="T:System.Data.IDataReader"/> is closed. </exception><filterpriority>1</filterpriority>
	public DataTable GetSchemaTable()
	{
		return SchemaTable;
	}

	/// <summary>
	/// Gets all attribute columns in the collection for the current row.
	/// </summary>
	/// <returns>
	/// The number of instances of <see cref="T:System.Object"/> in the array.
	/// </returns>
	/// <param name="values">An array of <see cref="T:System.Object"/> to copy the attribute fields into. </param><filterpriority>1</filterpriority>
	public int GetValues(object[] values)
	{
		// Elements not in Cache are skipped, and columns with no element leave their values slot
		// untouched, so stale values from an earlier row can remain.
		foreach (XmlNode node in XmlNode.ChildNodes)
		{
			if (Cache.ContainsKey(node.Name))
			{
				var row = Cache[node.Name];
				var ordinal = (int)row["Ordinal"];
				var type = (Type)row["DataType"];
				// Only decimal, int, long, string, bool and DateTime are handled; any other column
				// type throws on the first row that contains it.
				if (type == typeof(decimal))
					values[ordinal] = decimal.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				else if (type == typeof(int))
					values[ordinal] = int.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				else if (type == typeof(long))
					values[ordinal] = long.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				else if (type == typeof(string))
					values[ordinal] = node.InnerText;
				else if (type == typeof(bool))
					values[ordinal] = bool.Parse(node.InnerText);
				else if (type == typeof(DateTime))
					values[ordinal] = DateTime.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				else
					throw new Exception(string.Format("Type mismatch {0}!", type));
			}
		}

		// Returns the number of schema columns even when fewer elements were present in the row.
		return SchemaTable.Rows.Count;
	}

	private XmlNodeList GetNodesForColumnAtSchemaIndex(int i)
	{
		var columnName = this.GetSchemaTable().Rows[i]["ColumnName"] as string;
		// The column name is used as an XPath expression relative to the current record node.
		return XmlNode.SelectNodes(columnName);
	}

	/// <summary>
	/// Return whether the specified field is set to null.
	/// </summary>
	/// <returns>
	/// true if the specified field is set to null; otherwise, false.
	/// </returns>
	/// <param name="i">The zero-based column ordinal. </param><exception cref="T:System.IndexOutOfRangeException"><paramref name="i">i</paramref> is out of range. </exception><filterpriority>1</filterpriority>
	public bool IsDBNull(int i)
	{
		// A column counts as null only when its element is absent; an empty element is returned as
		// an empty string.
		return GetNodesForColumnAtSchemaIndex(i).Count == 0;
	}

	/// <summary>
	/// Advances the data reader to the next result, when reading the results of batch SQL statements.
	/// </summary>
	/// <returns>
	/// true if there are more rows; otherwise, false.
	/// </returns>
	/// <filterpriority>1</filterpriority>
	public bool NextResult()
	{
		return false;
	}

	#endregion
	#region Implementation of IDataReader

	/// <filterpriority>1</filterpriority>
	public bool Read()
	{
		// A negative recordsInResult means no limit; otherwise reading stops after that many
		// records.
		if (recordsInResult >= 0 && recordsProcessed >= recordsInResult)
			return false;

		// Remote mode fetches the next batch once a full batch has been consumed; a short batch
		// instead ends when NextSibling returns null.
		if (!UseLocalData && RecordPacketLimit > -1 && NumberOfRecordsInSubset >= RecordPacketLimit) // Do the next subset
		{
			RecordsDownloaded += NumberOfRecordsInSubset;

			var limitRecords = RecordPacketLimit;

			// Shrinks the final batch to the remainder; for example a limit of 2500 with 2000
			// downloaded and batch size 1000 gives 500.
			if (recordsInResult > -1 && RecordsDownloaded + RecordPacketLimit > recordsInResult)
				limitRecords = RecordPacketLimit - ((RecordsDownloaded + RecordPacketLimit) - recordsInResult);

			// The request below still asks for RecordPacketLimit records; limitRecords only stops
			// the fetch when it is zero.
			if (limitRecords == 0)
				return false;
			Logger.Instance.Debug($"Downloading subset for {DataProviderTable.Name}: Record: {RecordsDownloaded}, Subset size {RecordPacketLimit}\n {GetFilterString(Filters)}");
			ManageProgress.SetCurrentAction($"Downloading {DataProviderTable.Name}: Record {RecordsDownloaded}, Subset size {RecordPacketLimit}");

			// RecordsDownloaded is the skip offset, so batches do not overlap and none is skipped.
			var xml = FProfitWebService.GetData(ProfitEndpoint, new ProxyConfig(), ProfitToken, DataProviderTable.Name, GetFilterString(Filters), RecordsDownloaded, RecordPacketLimit);
			Logger.Instance.Debug("Parsing returned data ...");
			DataSet = new XmlDocument();
			DataSet.LoadXml(xml);
			// Resets to the node before the first record of the new batch; the NextSibling step
			// below then lands on its first record.
			XmlNode = DataSet.FirstChild.FirstChild;
			Logger.Instance.Debug("Data parsed.");
			NumberOfRecordsInSubset = 0;
		}
		// Advancing past the last sibling yields null, which ends reading; a later call to Read
		// would then dereference null.
		XmlNode = XmlNode.NextSibling;

		// Both counters go up even when no record was found.
		recordsProcessed++;
		NumberOfRecordsInSubset++;
		return XmlNode != null;
	}
	#endregion
}
