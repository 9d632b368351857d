/*
 * Reads rows of an SAP table through an RFC function and exposes each row's columns as trimmed
 * strings by ordinal. OpenReader, or the first Read, registers the destination configuration and
 * opens a stateful session. It then sends the table name, a zero-padded row count and skip, a
 * delimiter, the requested field names and the WHERE lines, and keeps the returned DATA and FIELDS
 * tables. Each DATA row arrives as one string, and ReadString cuts a column out of it using the
 * position and length in the matching FIELDS row. A static lock and reference allow only one
 * connection's configuration to be registered across all readers at a time; CloseReader, Dispose
 * and the finalizer release it.
 */
using galvotor.Library.DataProviders.SapRfc;
using galvotor.Library.DataProviders.SapRfc.Objects;
using galvotor.Library.DataProviders.SapRfc.RfcFunctions;
using SAP.Middleware.Connector;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

/// <summary>
/// DataProvider for SAP Rfcs.
/// </summary>
internal sealed class RfcTableReader : IDisposable, galvotor.Library.DataProviders.SapRfc.Objects.IColumnReader
{
	private RfcReadTableParameters sqlStatement;
	private RfcRepository rfcRepos;
	private RfcDestination destination;
	private IRfcFunction rfcFunction;
	/// <summary>
	/// Holds the DATA table from the last invoke, one record per row, read at currentIndex.
	/// </summary>
	private IRfcTable parameters;
	private IRfcTable rfcTableFields;
	private DataTable fieldMetaData;
	/// <summary>
	/// -1 means before the first row; Read moves it forward and ReadString positions DATA on it.
	/// </summary>
	private int currentIndex = -1;
	/// <summary>
	/// True only between a successful OpenReader and the next CloseReader; Read uses it to decide
	/// whether to open first.
	/// </summary>
	private bool initialized = false;
	private SAPSystemConnect currentConnection;
	private string currentDestinationName;

	/// <summary>
	/// Initializes a RfcTableReader-Object.
	/// </summary>
	/// <param name="sapDBConnection">The SAP system datails.</param>
	/// <param name="sqlStatement">The parameters for readtable.</param>
	public RfcTableReader(SapRfcConnectionObject sapDBConnection, RfcReadTableParameters sqlStatement)
	{
		// Nothing is contacted here; registration and the session start only in Connect, reached
		// through OpenReader, Read or GetSchemaTable.
		this.currentConnection = new SAPSystemConnect(sapDBConnection);
		this.initialized = false;
		this.currentIndex = -1;
		// Connect passes this name to GetDestination after registering currentConnection.
		this.currentDestinationName = sapDBConnection.NAME;
		this.sqlStatement = sqlStatement;
	}

	/// <summary>
	/// The current destination for the SAP-System that is used.
	/// Destinations are cached so only one can exist for one SAP-System.
	/// Finalize delivers the DataProvider after the last use.
	/// </summary>
	private static SAPSystemConnect currentSystemConnect = null;
	/// <summary>
	/// Shared by every instance: Connect and Close take this lock so that checking and changing
	/// currentSystemConnect happen together.
	/// </summary>
	private static object currentSystemConnectSync = new object();

	/// <summary>
	/// Delivers the DataProvider after the last use.
	/// </summary>
	~RfcTableReader()
	{
		// Close unregisters only while this reader's connection is the registered one, so
		// finalizing an already closed reader leaves another reader's registration alone.
		this.Close();
	}

	public DataTable GetSchemaTable()
	{
		// The schema is cached; once filled by this call or by OpenReader, it is returned without
		// contacting SAP until CloseReader clears it.
		if (this.fieldMetaData == null)
		{
			this.Connect();
			try
			{
				RfcSessionManager.BeginContext(this.destination);
				IRfcFunction function = this.destination.Repository.CreateFunction(this.sqlStatement.FunctionName);
				function.SetValue("QUERY_TABLE", this.sqlStatement.Table.ToUpper());
				// The ten-zero pattern pads to ten digits, so a RowCount of 50 is sent as
				// 0000000050.
				function.SetValue("ROWCOUNT", string.Format("{0:0000000000}", this.sqlStatement.RowCount));
				function.SetValue("ROWSKIPS", string.Format("{0:0000000000}", this.sqlStatement.RowSkips));
				function.SetValue("OPTIONS", string.Empty);
				function.SetValue("DELIMITER", this.sqlStatement.Delimiter);

				RfcTableReader.BuildFieldsTable(ref function, this.sqlStatement);
				RfcTableReader.BuildWhere(ref function, this.sqlStatement);

				function.Invoke(this.destination);
				this.rfcTableFields = function.GetTable("FIELDS");
				this.fieldMetaData = BuildMetaData(this.rfcTableFields, this.sqlStatement.Table);
			}
			finally
			{
				RfcSessionManager.EndContext(this.destination);
				// Close unregisters the configuration again, so a later OpenReader registers it
				// anew; the DATA returned by this invoke is not kept.
				this.Close();
			}
		}
		return this.fieldMetaData;
	}

	public int RowCount()
	{
		// Counts rows of the schema table, one per requested field, not data records;
		// fieldMetaData must already be filled by GetSchemaTable or OpenReader.
		return this.fieldMetaData.Rows.Count;
	}

	/// <summary>
	/// Only ends the session if OpenReader ran and the reader has not already been closed by
	/// reaching the end of the rows; a registration left by a failed open is released too.
	/// </summary>
	public void Dispose()
	{
		if (this.IsInitalized)
		{
			this.CloseReader();
		}
		// Close also runs after CloseReader; by then the ownership check no longer matches, so it
		// does nothing.
		this.Close();
	}

	private void Connect()
	{
		lock (currentSystemConnectSync)
		{
			// A registration owned by any connection other than this reader's makes the call
			// throw.
			if (currentSystemConnect != null &&
				currentSystemConnect != this.currentConnection)
			{
				throw new Exception("Illegal operation on the current DataProvider." + Environment.NewLine +
					"The same DataProvider for multiple SAP-Systems is not allowed");
			}
			else if (currentSystemConnect == null)
			{
				// Only the first caller registers; if this reader's connection is already
				// registered, neither branch runs and the destination obtained earlier is reused.
				RfcDestinationManager.RegisterDestinationConfiguration(this.currentConnection);
				this.destination = RfcDestinationManager.GetDestination(this.currentDestinationName);
				currentSystemConnect = this.currentConnection;
			}
		}
	}

	private void Close()
	{
		lock (currentSystemConnectSync)
		{
			// Only the owner of the registration unregisters and clears it, which makes repeated
			// calls from Dispose, CloseReader and the finalizer idempotent.
			if (currentSystemConnect == this.currentConnection)
			{
				RfcDestinationManager.UnregisterDestinationConfiguration(this.currentConnection);
				currentSystemConnect = null;
			}
		}
	}

	public void OpenReader()
	{
		// Connect sits outside the try, so when it throws, no session is ended and nothing is
		// cleared.
		this.Connect();
		try
		{
			RfcSessionManager.BeginContext(this.destination);

			this.rfcRepos = this.destination.Repository;
			this.rfcFunction = this.destination.Repository.CreateFunction(this.sqlStatement.FunctionName);
			this.rfcFunction.SetValue("QUERY_TABLE", this.sqlStatement.Table.ToUpper());
			this.rfcFunction.SetValue("ROWCOUNT", string.Format("{0:0000000000}", this.sqlStatement.RowCount));
			this.rfcFunction.SetValue("ROWSKIPS", string.Format("{0:0000000000}", this.sqlStatement.RowSkips));
			this.rfcFunction.SetValue("OPTIONS", string.Empty);
			this.rfcFunction.SetValue("DELIMITER", this.sqlStatement.Delimiter);

			RfcTableReader.BuildFieldsTable(ref this.rfcFunction, this.sqlStatement);
			RfcTableReader.BuildWhere(ref this.rfcFunction, this.sqlStatement);

			// Reset before invoking so that a reopened reader starts again at the first DATA row.
			this.currentIndex = -1;
			this.rfcFunction.Invoke(this.destination);
			this.parameters = this.rfcFunction.GetTable("DATA");
			this.rfcTableFields = this.rfcFunction.GetTable("FIELDS");
			this.fieldMetaData = BuildMetaData(this.rfcTableFields, this.sqlStatement.Table);
			// Set last, so initialized is true only once DATA, FIELDS and the schema are all in
			// place.
			this.initialized = true;
		}
		catch
		{
			// Ends the session, releases the registration and clears all state before the
			// exception propagates.
			this.CloseReader();
			throw;
		}
	}

	public void CloseReader()
	{
		// Pairs with the BeginContext in OpenReader on the same destination; Close afterwards
		// drops the registration.
		RfcSessionManager.EndContext(this.destination);
		this.Close();

		this.rfcRepos = null;
		this.rfcFunction = null;
		this.fieldMetaData = null;
		this.parameters = null;
		this.rfcTableFields = null;
		// With initialized false, a later Read calls OpenReader again and the query restarts from
		// the first row.
		this.initialized = false;
	}

	public bool IsInitalized
	{
		get
		{
			return this.initialized;
		}
	}

	public bool Read()
	{
		// The first Read opens the reader, so callers need not call OpenReader themselves.
		if (!this.initialized)
		{
			this.OpenReader();
		}

		// An empty result closes the reader at once and returns false.
		if (this.parameters.RowCount <= 0)
		{
			this.CloseReader();
			return false;
		}
		else if (this.currentIndex < this.parameters.RowCount - 1)
		{
			// With 3 DATA rows the index goes -1→0→1→2, returning true three times; the fourth
			// call finds 2 not below 2, closes and returns false.
			this.currentIndex++;
			return true;
		}
		else
		{
			this.CloseReader();
			return false;
		}
	}

	/// <summary>
	/// Converts RFC_READ_TABLE-stuff to SqlDataReader-stuff
	/// </summary>
	/// <param name="RfcTable"></param>
	/// <param name="resultString"></param>
	/// <param name="parameters"></param>
	private void ConvertToTable(IRfcTable RfcTable, DataTable resultString, IRfcTable parameters)
	{

		// Each row's first field is one string, and each entry of parameters supplies a start
		// (column 1) and a length (column 2) for one cell, so resultString needs at least
		// parameters.Count columns.
		for (int m = 0; m < RfcTable.RowCount; m++)
		{
			// Zeilen-Objekt holen
			RfcTable.CurrentIndex = m;
			string s = RfcTable.CurrentRow[0].GetString();
			DataRow r = resultString.NewRow();
			for (int n = 0; n < parameters.Count; n++)
			{
				int pos = Int32.Parse(parameters[n].GetString(1));
				int length = Int32.Parse(parameters[n].GetString(2));
				string cell = null;
				// Same clipping as ReadString: a start past the end gives an empty cell, and a
				// length running past the end takes the rest.
				if (pos >= s.Length)
				{
					cell = String.Empty;
				}
				else if (length + pos > s.Length)
				{
					cell = s.Substring(pos).Trim();
				}
				else
				{
					cell = s.Substring(pos, length).Trim();
				}
				r[n] = cell;
			}
			resultString.Rows.Add(r);
		}
	}

	private static DataTable BuildMetaData(IRfcTable fields, string tableName)
	{
		// Uses the standard SchemaTableColumn names plus extra SAP columns, with one row per
		// FIELDS entry.
		DataTable sqlTable = new DataTable("SchemaTable");
		sqlTable.Locale = CultureInfo.InvariantCulture;

		DataColumn colColumnName = new DataColumn(SchemaTableColumn.ColumnName, typeof(string));
		DataColumn colColumnOrdinal = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int));
		DataColumn colColumnSize = new DataColumn(SchemaTableColumn.ColumnSize, typeof(int));
		DataColumn colNumericPrecision = new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short));
		DataColumn colNumericScale = new DataColumn(SchemaTableColumn.NumericScale, typeof(short));
		DataColumn colDataType = new DataColumn(SchemaTableColumn.DataType, typeof(System.Type));
		DataColumn colProviderSpecificDataType = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(System.Type));
		DataColumn colNonVersionedProviderType = new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(int));
		DataColumn colProviderType = new DataColumn(SchemaTableColumn.ProviderType, typeof(int));
		DataColumn colIsLong = new DataColumn(SchemaTableColumn.IsLong, typeof(bool));
		DataColumn colAllowDBNull = new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool));
		DataColumn colIsReadOnly = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
		DataColumn colIsRowVersion = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool));
		DataColumn colIsUnique = new DataColumn(SchemaTableColumn.IsUnique, typeof(bool));
		DataColumn colIsKey = new DataColumn(SchemaTableColumn.IsKey, typeof(bool));
		DataColumn colIsAutoIncrement = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
		DataColumn colIsHidden = new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(bool));
		DataColumn colBaseCatalogName = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string));
		DataColumn colBaseSchemaName = new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string));
		DataColumn colBaseTableName = new DataColumn(SchemaTableColumn.BaseTableName, typeof(string));
		DataColumn colBaseColumnName = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string));
		DataColumn colBaseServerName = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string));
		DataColumn colIsAliased = new DataColumn(SchemaTableColumn.IsAliased, typeof(bool));
		DataColumn colIsExpression = new DataColumn(SchemaTableColumn.IsExpression, typeof(bool));
		DataColumn colTEST_TEST = new DataColumn("TEST_TEST", typeof(bool));

		/* Schema informatie */
		DataColumn csharpType = new DataColumn("CSharpType", typeof(string));
		DataColumn providerSpecificType = new DataColumn("ProviderSpecificType", typeof(string));
		DataColumn providerTypeName = new DataColumn("ProviderTypeName", typeof(string));
		DataColumn providerTypeNameIndependant = new DataColumn("ProviderTypeNameIndependant", typeof(string));
		DataColumn providerMappedTypeName = new DataColumn("ProviderMappedTypeName", typeof(string));
		DataColumn sqlServerType = new DataColumn("SqlServerType", typeof(bool));

		/* SAP spezifische Werte */
		DataColumn SAP_TYPE = new DataColumn("SAP_TYPE", typeof(string));
		DataColumn SAP_LENGTH = new DataColumn("SAP_LENGTH", typeof(int));
		DataColumn SAP_OFFSET = new DataColumn("SAP_OFFSET", typeof(int));
		DataColumn SAP_OUTPUTLENGTH = new DataColumn("SAP_OUTPUTLENGTH", typeof(string));
		DataColumn SAP_DECIMALS = new DataColumn("SAP_DECIMALS", typeof(string));

		// Only these two columns get defaults; the others stay DBNull unless set in the loop
		// below.
		colColumnOrdinal.DefaultValue = 0;
		colIsLong.DefaultValue = false;

		// Column order in the table follows these Add calls, not the declaration order above.
		DataColumnCollection columns = sqlTable.Columns;
		columns.Add(colColumnName);
		columns.Add(colColumnOrdinal);
		columns.Add(colColumnSize);
		columns.Add(colNumericPrecision);
		columns.Add(colNumericScale);
		columns.Add(colIsUnique);
		columns.Add(colIsKey);
		columns.Add(colBaseServerName);
		columns.Add(colBaseCatalogName);
		columns.Add(colBaseColumnName);
		columns.Add(colBaseSchemaName);
		columns.Add(colBaseTableName);
		columns.Add(colDataType);
		columns.Add(colAllowDBNull);
		columns.Add(colProviderType);
		columns.Add(colIsAliased);
		columns.Add(colIsExpression);
		columns.Add(colTEST_TEST);
		columns.Add(colIsAutoIncrement);
		columns.Add(colIsRowVersion);
		columns.Add(colIsHidden);
		columns.Add(colIsLong);
		columns.Add(colIsReadOnly);
		columns.Add(colProviderSpecificDataType);
		/* additional columns over the official list */
		columns.Add(csharpType);
		columns.Add(providerTypeName);
		columns.Add(providerTypeNameIndependant);
		columns.Add(providerMappedTypeName);
		columns.Add(providerSpecificType);
		columns.Add(colNonVersionedProviderType);
		columns.Add(sqlServerType);
		columns.Add(SAP_TYPE);
		columns.Add(SAP_LENGTH);
		columns.Add(SAP_OFFSET);
		columns.Add(SAP_OUTPUTLENGTH);
		columns.Add(SAP_DECIMALS);

		int fieldCount = fields.Count;
		sqlTable.MinimumCapacity = fieldCount;
		for (int i = 0; i < fieldCount; i++)
		{
			// get the names
			IRfcStructure field = fields[i];
			string fieldName = field.GetString(0);

			DataRow schemaRow = sqlTable.NewRow();
			// Every column is reported as string, matching GetValue, which returns ReadString's
			// text.
			schemaRow[colDataType] = typeof(string);
			// Values are read by position from each FIELDS row: index 0 goes into ColumnName and
			// SAP_TYPE, index 2 into ColumnSize and SAP_OFFSET, and index 3 into CSharpType and
			// SAP_OUTPUTLENGTH.
			schemaRow[colColumnName] = field.GetString(0);
			schemaRow[colColumnOrdinal] = i;
			schemaRow[colColumnSize] = field.GetInt(2);
			schemaRow[csharpType] = field.GetString(3);
			schemaRow[SAP_TYPE] = field.GetString(0);
			schemaRow[SAP_LENGTH] = field.GetInt(1);
			schemaRow[SAP_OFFSET] = field.GetInt(2);
			schemaRow[SAP_OUTPUTLENGTH] = field.GetString(3);
			schemaRow[SAP_DECIMALS] = field.GetString(4);
			sqlTable.Rows.Add(schemaRow);
			// AcceptChanges marks the row Unchanged, so the schema table carries no pending
			// additions.
			schemaRow.AcceptChanges();
		}
		return sqlTable;
	}
	/// <summary>
	/// Fills the technical table FIELDS with the given fieldnames.
	/// </summary>
	/// <param name="rfcFunction">READ_TABLE-Function-Call.</param>
	/// <param name="sqlStatement">Parameters with one or more field names.</param>
	private static void BuildFieldsTable(ref IRfcFunction rfcFunction, RfcReadTableParameters sqlStatement)
	{
		// build fields
		IRfcTable fields = rfcFunction.GetTable("FIELDS");
		int c = 0;
		// Names are comma-separated, trimmed and upper-cased: "matnr, mtart" yields rows MATNR and
		// MTART, and an empty string yields one row with an empty name.
		var fieldNames = sqlStatement.FieldNames.Split(new char[] { ',' });
		foreach (string m in fieldNames)
		{
			fields.Append();
			// c counts appended rows and serves as the index of the row just added.
			IRfcStructure felderzeile = fields[c];
			felderzeile.SetValue("FIELDNAME", m.Trim().ToUpper());
			c++;
		}
	}

	/// <summary>
	/// Fills the technical table OPTIONS with the given WHERE-clausal.
	/// </summary>
	/// <param name="rfcFunction">READ_TABLE-Function-Call.</param>
	/// <param name="sqlStatement">Parameters with one or more conditions.</param>
	private static void BuildWhere(ref IRfcFunction rfcFunction, RfcReadTableParameters sqlStatement)
	{
		IRfcTable options = rfcFunction.GetTable("OPTIONS");
		string s = sqlStatement.WhereClause.Trim();
		// Starts a new line before each #\t sequence, so the split below puts it on its own
		// OPTIONS row.
		s = s.Replace("#\t", Environment.NewLine + "#\t");
		// Only an upper-case WHERE followed by a space at the very start is removed, six
		// characters.
		if (s.StartsWith("WHERE "))
		{
			s = s.Remove(0, 6);
		}
		int c = 0;
		// Each newline character is split on separately, so with \r\n a break yields an empty TEXT
		// row; "WHERE A = 1#\tB = 2" becomes "A = 1", an empty row, and "#\tB = 2".
		foreach (string m in s.Split(Environment.NewLine.ToCharArray()))
		{
			options.Append();
			IRfcStructure zeile = options[c];
			zeile.SetValue("TEXT", m.Trim());
			c++;
		}
	}

	public string ReadString(int i)
	{
		// Requires a preceding Read that returned true, since currentIndex must point at a DATA
		// row.
		parameters.CurrentIndex = currentIndex;
		string s = parameters.CurrentRow[0].GetString();
		// i is the ordinal in FIELDS, which follows the order of the requested names; column 1 is
		// used as the start and column 2 as the length.
		int pos = Int32.Parse(rfcTableFields[i].GetString(1));
		int length = Int32.Parse(rfcTableFields[i].GetString(2));
		string cell = null;
		// For the row "4711  ABC" (9 characters) with start 6 and length 5, 11 exceeds 9, so the
		// rest, "ABC", is returned; a start of 9 or more gives an empty string.
		if (pos >= s.Length)
		{
			cell = String.Empty;
		}
		else if (length + pos > s.Length)
		{
			cell = s.Substring(pos).Trim();
		}
		else
		{
			cell = s.Substring(pos, length).Trim();
		}
		return cell;
	}

	public object GetValue(int i)
	{
		// Every value comes back as the trimmed string, with no conversion to the SAP type.
		return this.ReadString(i);
	}
}
