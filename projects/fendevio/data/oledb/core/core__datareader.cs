/*
 * Reads query results and builds ADO.NET schema tables for the OLE DB data reader. Core_DataReader
 * is the abstract contract that concrete readers implement. Core_DataReaderSchemaBuilder asks the
 * provider's IColumnsRowset for per-column metadata and reads those rows through a nested
 * Core_DataReader into the Core_ColumnInfo entries. It later copies those entries into a
 * "SchemaTable" DataTable, one row per column. Core_DataReaderUtils holds shared argument checks
 * and name-to-ordinal lookup, which rejects ambiguous names instead of picking one.
 */
using System;
using System.Data;
using System.IO;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
  /// <summary>
  /// Abstract base that each reader implementation derives from; every data-access member is
  /// abstract, and only the Dispose pair carries shared behaviour.
  /// </summary>
  internal abstract class Core_DataReader : IDisposable
  {
    /// <summary>
    /// Both switch methods return a Core_DataReader, so a caller should keep using the returned
    /// instance rather than the one it called.
    /// </summary>
    public abstract Core_DataReader SwitchToDetached(OleDbDataReader DataReader);
    public abstract Core_DataReader SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader);

    public abstract bool IsClosedState();

    public abstract int ReturnDepth(int Depth);
    public abstract int ReturnRecordsAffected(int RecordsAffected);

    public abstract int GetFieldCount();

    public abstract string GetName(int ordinal);
    public abstract int GetOrdinal(string name);
    /// <summary>
    /// Helper__GetColumnIdx reads this contract: on success firstIndex is the match; on failure, a
    /// secondIndex other than -1 means two columns matched the DBID.
    /// </summary>
    public abstract bool FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex);

    public abstract Type GetFieldType(int ordinal);
    public abstract string GetDataTypeName(int ordinal);

    public abstract DataTable GetSchemaTable();

    public abstract bool HasRows();

    public abstract bool Read();

    /// <summary>
    /// The parent reader and command behavior are passed in rather than stored here, so the
    /// enumerator can be built against the public reader object.
    /// </summary>
    public abstract System.Collections.IEnumerator GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior);

    public abstract bool IsDBNull(int ordinal);

    public abstract sbyte GetSByte(int ordinal);
    public abstract short GetInt16(int ordinal);
    public abstract int GetInt32(int ordinal);
    public abstract long GetInt64(int ordinal);

    public abstract byte GetByte(int ordinal);
    public abstract ushort GetUInt16(int ordinal);
    public abstract uint GetUInt32(int ordinal);
    public abstract ulong GetUInt64(int ordinal);
    public abstract UIntPtr GetUIntPtr(int ordinal);

    public abstract float GetFloat(int ordinal);
    public abstract double GetDouble(int ordinal);
    public abstract decimal GetDecimal(int ordinal);

    public abstract bool GetBoolean(int ordinal);
    public abstract Guid GetGuid(int ordinal);
    public abstract DateTime GetDateTime(int ordinal);
    public abstract TimeSpan GetTimeSpan(int ordinal);
    public abstract DateTimeOffset GetDateTimeOffset(int ordinal);

    public abstract string GetString(int ordinal);
    public abstract char GetChar(int ordinal);

    public abstract byte[] GetBytes(int ordinal);
    public abstract long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length);

    public abstract char[] GetChars(int ordinal);
    public abstract long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length);

    public abstract OleDbDataReader GetData(int ordinal);
    public abstract TextReader GetTextReader(int ordinal, OleDbTransaction Transaction);
    public abstract Stream GetStream(int ordinal, OleDbTransaction Transaction);

    public abstract Array GetArray(int ordinal);
    public abstract object GetValue(int ordinal);

    /// <summary>
    /// Indexer accessors written as methods; the int overload takes a zero-based ordinal and the
    /// string overload takes a column name.
    /// </summary>
    public abstract object get_Item(int ordinal);
    public abstract object get_Item(string name);

    public abstract int GetValues(object[] values);

    /// <summary>
    /// Public Dispose always forwards with disposing = true; derived classes release their
    /// resources by overriding the virtual overload below.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
    }

    /// <summary>
    /// Empty in the base, so calling Dispose on a reader that doesn't override it has no effect.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }
  }

  // --------------------------------------------------------------------

  internal static class Core_DataReaderSchemaBuilder
  {
    private const ErrSourceID c_src_id = ErrSourceID.Core_DataReaderSchemaBuilder;
    /// <summary>
    /// TableName given to every schema DataTable, including the shared empty one.
    /// </summary>
    private const string c_SchemaTableName = "SchemaTable";

    /// <summary>
    /// Thin public entry point; the helper it calls owns all the COM pointers it gets and releases
    /// them before returning or throwing.
    /// </summary>
    public static void Dangerous__LoadColumnAdditionalInfo(t_com_call_ctx_std call_ctx, OleDbConnection Connection2, Core_Connection__Opened CoreConnection2, t_com_ptr_wrapper pUnkObject, Core_ColumnInfoContainer Columns)
    {
      Helper__LoadColumnAdditionalInfo(call_ctx, Connection2, CoreConnection2, pUnkObject, Columns);
    }

    /// <summary>
    /// Returns one shared, column-only schema table with no rows, for readers that have no columns
    /// to describe.
    /// </summary>
    public static DataTable GetEmpty()
    {
      if (sm_EmptySchemaTable == null)
      {
        var SchemaTableObjects = new tagSchemaTableObjects(c_SchemaTableName);
        // If two threads both see null and each build a table, CompareExchange stores only the
        // first, so every caller gets the same instance and the loser's table is dropped.
        System.Threading.Interlocked.CompareExchange(ref sm_EmptySchemaTable, SchemaTableObjects.m_Table, null);
      }

      return sm_EmptySchemaTable;
    }

    /// <summary>
    /// Builds a fresh schema table with one row per entry in Columns, in container order. The
    /// m_ColumnsRowset__ values it copies are those filled in by Helper__LoadAdditionalColumnInfo.
    /// </summary>
    public static DataTable Build(Core_ColumnInfoContainer Columns)
    {
      var SchemaTableObjects = new tagSchemaTableObjects(c_SchemaTableName);
      // Reserves room for all rows at once; a Columns.Count of zero gives a table with columns but
      // no rows.
      SchemaTableObjects.m_Table.MinimumCapacity = Columns.Count;

      for (int i = 0, iEnd = Columns.Count; i != iEnd; i++)
      {
        Core_ColumnInfo columnInfo = Columns[i]; // throw

        DataRow row = SchemaTableObjects.m_Table.NewRow();
        row[SchemaTableObjects.m_Column_Name] = columnInfo.m_Name;
        // Ordinal is the zero-based position in the container, not the provider's m_iOrdinal, so
        // for columns with provider ordinals 1, 2, 3 the rows get 0, 1, 2.
        row[SchemaTableObjects.m_Column_Ordinal] = i;
        row[SchemaTableObjects.m_Column_Size] = columnInfo.m_Size;

        // Precision and scale apply only to numeric columns; for any other column both cells are
        // set to DBNull so the schema doesn't report meaningless numbers.
        if (columnInfo.IsDigit)
        {
          row[SchemaTableObjects.m_Column_NumericPrecision] = columnInfo.m_ColumnsRowset__Precision;
          row[SchemaTableObjects.m_Column_NumericScale]     = columnInfo.m_ColumnsRowset__Scale;
        }
        else
        {
          row[SchemaTableObjects.m_Column_NumericPrecision] = DBNull.Value;
          row[SchemaTableObjects.m_Column_NumericScale]     = DBNull.Value;
        }

        row[SchemaTableObjects.m_Column_DataType]         = columnInfo.m_FieldType;
        // Stores the OleDbType from the column's type descriptor, which the ProviderType column
        // was typed for in tagSchemaTableObjects.
        row[SchemaTableObjects.m_Column_ProviderType]     = columnInfo.m_TypeDescr.OleDbType;
        row[SchemaTableObjects.m_Column_IsLong]           = columnInfo.IsLong;
        row[SchemaTableObjects.m_Column_AllowDBNull]      = columnInfo.IsNullable;
        row[SchemaTableObjects.m_Column_IsReadOnly]       = columnInfo.IsReadOnly;
        row[SchemaTableObjects.m_Column_IsRowVersion]     = columnInfo.IsRowVersion;
        row[SchemaTableObjects.m_Column_IsUnique]         = columnInfo.m_ColumnsRowset__IsUnique;
        row[SchemaTableObjects.m_Column_IsKey]            = columnInfo.m_ColumnsRowset__KeyColumn;
        row[SchemaTableObjects.m_Column_IsAutoIncrement]  = columnInfo.m_ColumnsRowset__IsAutoIncrement;

        // No hidden columns are reported: every row gets false here.
        row[SchemaTableObjects.m_Column_IsHidden]         = false;

        row[SchemaTableObjects.m_Column_BaseSchemaName]   = columnInfo.m_ColumnsRowset__BaseSchemaName;
        row[SchemaTableObjects.m_Column_BaseCatalogName]  = columnInfo.m_ColumnsRowset__BaseCatalogName;
        row[SchemaTableObjects.m_Column_BaseTableName]    = columnInfo.m_ColumnsRowset__BaseTableName;
        row[SchemaTableObjects.m_Column_BaseColumnName]   = columnInfo.m_ColumnsRowset__BaseColumnName;
        
        // Rows are added in loop order, so the schema table's row order matches the container's
        // column order.
        SchemaTableObjects.m_Table.Rows.Add(row);
      }
      
      return SchemaTableObjects.m_Table;
    }
    
    // --------------------------------------------------------------------

    private static readonly tagDBID[] sm_RequiredColumnsRowsetFields =
    {
      StdDBID.DBCOLUMN_NUMBER,
      StdDBID.DBCOLUMN_NAME,
      StdDBID.DBCOLUMN_PRECISION,
      StdDBID.DBCOLUMN_SCALE,
      StdDBID.DBCOLUMN_ISUNIQUE,
      StdDBID.DBCOLUMN_KEYCOLUMN,
      StdDBID.DBCOLUMN_ISAUTOINCREMENT,
      StdDBID.DBCOLUMN_BASESCHEMANAME,
      StdDBID.DBCOLUMN_BASECATALOGNAME,
      StdDBID.DBCOLUMN_BASETABLENAME,
      StdDBID.DBCOLUMN_BASECOLUMNNAME
    };
    
    /// <summary>
    /// Lazily set by GetEmpty and never replaced once published.
    /// </summary>
    private static DataTable sm_EmptySchemaTable = null;

    /// <summary>
    /// Keeps the new table together with its DataColumn objects so Build can set cells by column
    /// reference rather than looking each column up by name on every row.
    /// </summary>
    private struct tagSchemaTableObjects
    {
      public readonly DataTable m_Table;
      public readonly DataColumn m_Column_Name;
      public readonly DataColumn m_Column_Ordinal;
      public readonly DataColumn m_Column_Size;
      public readonly DataColumn m_Column_NumericPrecision;
      public readonly DataColumn m_Column_NumericScale;
      public readonly DataColumn m_Column_DataType;
      public readonly DataColumn m_Column_ProviderType;
      public readonly DataColumn m_Column_IsLong;
      public readonly DataColumn m_Column_AllowDBNull;
      public readonly DataColumn m_Column_IsReadOnly;
      public readonly DataColumn m_Column_IsRowVersion;
      public readonly DataColumn m_Column_IsUnique;
      public readonly DataColumn m_Column_IsKey;
      public readonly DataColumn m_Column_IsAutoIncrement;
      public readonly DataColumn m_Column_IsHidden;
      public readonly DataColumn m_Column_BaseSchemaName;
      public readonly DataColumn m_Column_BaseCatalogName;
      public readonly DataColumn m_Column_BaseTableName;
      public readonly DataColumn m_Column_BaseColumnName;

      /// <summary>
      /// Adds the schema columns in a fixed order with fixed CLR types; precision and scale are
      /// Int16, size and ordinal are Int32, and the flags are Boolean.
      /// </summary>
      public tagSchemaTableObjects(string TableName)
      {
        m_Table = new DataTable(TableName);
        // Invariant culture makes sorting and comparing in the schema table independent of the
        // current thread's culture.
        m_Table.Locale = System.Globalization.CultureInfo.InvariantCulture;

        DataColumnCollection columns = m_Table.Columns;
        
        // Https://msdn.microsoft.com/en-us/library/ms136048.aspx
        // Http://dotnetpattern.com/adonet-reader-get-schema-information
        
        m_Column_Name               = columns.Add(OleDbDataReaderSchemaColumnNames.ColumnName, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
        m_Column_Ordinal            = columns.Add(OleDbDataReaderSchemaColumnNames.ColumnOrdinal, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Int32);
        m_Column_Size               = columns.Add(OleDbDataReaderSchemaColumnNames.ColumnSize, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Int32);
        m_Column_NumericPrecision   = columns.Add(OleDbDataReaderSchemaColumnNames.NumericPrecision, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Int16);
        m_Column_NumericScale       = columns.Add(OleDbDataReaderSchemaColumnNames.NumericScale, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Int16);
        m_Column_DataType           = columns.Add(OleDbDataReaderSchemaColumnNames.DataType, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Type);
        m_Column_ProviderType       = columns.Add(OleDbDataReaderSchemaColumnNames.ProviderType, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__OleDbType);
        m_Column_IsLong             = columns.Add(OleDbDataReaderSchemaColumnNames.IsLong, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_AllowDBNull        = columns.Add(OleDbDataReaderSchemaColumnNames.AllowDBNull, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsReadOnly         = columns.Add(OleDbDataReaderSchemaColumnNames.IsReadOnly, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsRowVersion       = columns.Add(OleDbDataReaderSchemaColumnNames.IsRowVersion, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsUnique           = columns.Add(OleDbDataReaderSchemaColumnNames.IsUnique, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsKey              = columns.Add(OleDbDataReaderSchemaColumnNames.IsKey, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsAutoIncrement    = columns.Add(OleDbDataReaderSchemaColumnNames.IsAutoIncrement, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_IsHidden           = columns.Add(OleDbDataReaderSchemaColumnNames.IsHidden, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Boolean);
        m_Column_BaseSchemaName     = columns.Add(OleDbDataReaderSchemaColumnNames.BaseSchemaName, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
        m_Column_BaseCatalogName    = columns.Add(OleDbDataReaderSchemaColumnNames.BaseCatalogName, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
        m_Column_BaseTableName      = columns.Add(OleDbDataReaderSchemaColumnNames.BaseTableName, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
        m_Column_BaseColumnName     = columns.Add(OleDbDataReaderSchemaColumnNames.BaseColumnName, fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
      }
    }

    // --------------------------------------------------------------------

    private static void Helper__LoadColumnAdditionalInfo(t_com_call_ctx_std call_ctx, OleDbConnection Connection2, Core_Connection__Opened CoreConnection2, t_com_ptr_wrapper pUnkObject, Core_ColumnInfoContainer Columns)
    {
      // Declared outside the try so the finally can release the columns rowset on every path,
      // including when a later step throws.
      t_com_ptr pIUnkColumnsRowset = null;

      // Marks the try/finally as a constrained execution region so the runtime prepares the
      // finally block ahead of time and the COM release still runs under resource pressure.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        HResultCode QI_hrcode;
        // Queries the row source for IColumnsRowset. A failed HRESULT and a success that still
        // yields a null pointer are reported as two separate errors.
        using (var pColumnsRowset = IColumnsRowset.FromComponent(pUnkObject, out QI_hrcode))
        {
          if (QI_hrcode.failed())
            ThrowError.CantQueryInterface(ErrSourceID.Core_DataReaderSchemaBuilder, "IColumnsRowset", QI_hrcode);

          if (pColumnsRowset.IsInvalid)
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.Core_DataReaderSchemaBuilder, "IColumnsRowset", QI_hrcode);

          // Gets from the provider the list of optional metadata column DBIDs. The provider's
          // result is checked right after, before the buffer is used.
          using (TDBIDSet_Buffer columns_ARR = TDBIDSet_Buffer.Create(call_ctx, pColumnsRowset))
          {
            OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection2, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__got_opt_columns_of_ColumnsRowset__by_reason_1);

            // A nonzero count with a null buffer pointer would point the native call at nothing,
            // so that pairing is raised as E_FAIL with the count attached.
            if (columns_ARR.Dangerous__GetCount() != UIntPtr.Zero)
            {
              if (columns_ARR.DangerousGetHandle() == IntPtr.Zero)
              {
                var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__got_null_ptr_to_buf_with_opt_col_DBIDs_of_ColumnsRowset_1);
                e.push(columns_ARR.Dangerous__GetCount());
                e.raise();
              }
            }

            // Asks for the columns rowset without bookmarks, as an optional property, so a
            // provider that can't honour it still returns a rowset.
            using (var propSet_ARR = TDBPropertySet_Buffer2.Create(call_ctx, new TDBProperty(Core_OleDbPropID.Rowset.UseBookmarks, DBPROPOPTIONS.OPTIONAL, false)))
            {
              bool propSet_ARR__needs_release = false;
              System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
              try
              {
                // AddRef keeps the property-set buffer from being freed while the native call
                // reads its raw handle; the flag makes sure the finally releases only a reference
                // that was really taken.
                propSet_ARR.DangerousAddRef(ref propSet_ARR__needs_release);
                pColumnsRowset.GetColumnsRowset(call_ctx, columns_ARR.Dangerous__GetCount(), columns_ARR.DangerousGetHandle(), propSet_ARR.PropSetCount, propSet_ARR.DangerousGetHandle(), out pIUnkColumnsRowset);
              }
              finally
              {
                if (propSet_ARR__needs_release)
                  propSet_ARR.DangerousRelease();
              }
            }

            // The call's HRESULT is checked first; a success that still returns a null rowset is
            // raised as its own E_FAIL.
            OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection2, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__got_ColumnsRowset__by_reason_1);
            if (pIUnkColumnsRowset.IsInvalid)
            {
              var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__got_null_ptr_to_ColumnsRowset_object_0);
              e.raise();
            }
          }

          // using Core library to work with IRowset-interface returned by GetColumnsRowset method:

          using (var SchemaReader = Core_DataReader__FromRowset.Dangerous__Create(call_ctx, Connection2, CoreConnection2, call_ctx.ComApiProvider, pIUnkColumnsRowset, CommandBehavior.Default, false, sm_RequiredColumnsRowsetFields, true))
          {
            // The nested reader is created over the columns rowset with
            // sm_RequiredColumnsRowsetFields. The helper then maps each metadata row onto the
            // matching Core_ColumnInfo.
            Helper__LoadAdditionalColumnInfo(Columns, SchemaReader);
          }
        }
      }
      finally
      {
        // Releases the columns rowset pointer whether loading succeeded or threw; a null pointer
        // left by an early failure is passed through too.
        fendevio.lib.structure.DisposeUtils.Exec(pIUnkColumnsRowset);
      }
    }

    // --

    private static void Helper__LoadAdditionalColumnInfo(Core_ColumnInfoContainer Columns, Core_DataReader SchemaReader)
    {
      // Number, name, precision and scale are required, so a columns rowset missing any of them
      // fails here, before any row is read.
      int Idx_DBCOLUMN_NUMBER   = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_NUMBER    , "DBCOLUMN_NUMBER"     , true);
      int Idx_DBCOLUMN_NAME     = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_NAME      , "DBCOLUMN_NAME"       , true);
      int Idx_DBCOLUMN_PRECISION= Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_PRECISION , "DBCOLUMN_PRECISION"  , true);
      int Idx_DBCOLUMN_SCALE    = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_SCALE     , "DBCOLUMN_SCALE"      , true);
      // The remaining fields are optional; a missing one gives index -1, which
      // Helper__GetOptionalColumnValue turns into DBNull.
      int Idx_DBCOLUMN_ISUNIQUE = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_ISUNIQUE  , "DBCOLUMN_ISUNIQUE"   , false);
      int Idx_DBCOLUMN_KEYCOLUMN= Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_KEYCOLUMN , "DBCOLUMN_KEYCOLUMN"  , false);
      int Idx_DBCOLUMN_ISAUTOINCREMENT  = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_ISAUTOINCREMENT, "DBCOLUMN_ISAUTOINCREMENT", false);
      int Idx_DBCOLUMN_BASESCHEMANAME   = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_BASESCHEMANAME , "DBCOLUMN_BASESCHEMANAME" , false);
      int Idx_DBCOLUMN_BASECATALOGNAME  = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_BASECATALOGNAME, "DBCOLUMN_BASECATALOGNAME", false);
      int Idx_DBCOLUMN_BASETABLENAME    = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_BASETABLENAME  , "DBCOLUMN_BASETABLENAME"   , false);
      int Idx_DBCOLUMN_BASECOLUMNNAME   = Helper__GetColumnIdx(SchemaReader, StdDBID.DBCOLUMN_BASECOLUMNNAME , "DBCOLUMN_BASECOLUMNNAME"  , false);
      // i walks Columns in order while the reader walks the metadata rows. Each column is matched
      // at most once, and only in ascending order.
      int i = 0;
      int iEnd = Columns.Count;
      // Null until the first row is read, so the first row's number is never checked against a
      // previous one.
      UIntPtr? prevOrdinalNumber = null;
      while (SchemaReader.Read())
      {
        // Read once per row and used both for the sequence check and for matching against the
        // current column.
        UIntPtr curOrdinalNumber = SchemaReader.GetUIntPtr(Idx_DBCOLUMN_NUMBER);
        if (prevOrdinalNumber != null)
        {
          // Metadata rows must be numbered in strict steps of one: 0, 1, 2 passes, while 1, 3 or
          // 2, 2 raises an error that carries both numbers and the row's name.
          if (! Helper__Aplus1IsB(prevOrdinalNumber.Value, curOrdinalNumber))
            Helper__ThrowError__ColumnsRowsetBadSeqOfColumnNumber(prevOrdinalNumber.Value, curOrdinalNumber, SchemaReader.GetValue(Idx_DBCOLUMN_NAME));
        }
        prevOrdinalNumber = curOrdinalNumber;

        // After every column is matched, the remaining rows are still read so their numbering is
        // checked, but they fill nothing.
        if (i != iEnd) // here can exist records about higher ordinal
        {
          var columnInfo = Columns[i]; // throw
          // A row whose number isn't the current column's ordinal is skipped without moving i.
          // With columns at ordinals 1 and 2 and rows 0, 1, 2, row 0 is skipped and rows 1 and 2
          // fill the two columns.
          if (curOrdinalNumber == columnInfo.m_iOrdinal)
          {
            try
            {
              // Precision and scale are stored as raw objects; the DBNull-or-value decision for
              // the schema table is made later in Build.
              columnInfo.m_ColumnsRowset__Precision = SchemaReader.GetValue(Idx_DBCOLUMN_PRECISION);
              columnInfo.m_ColumnsRowset__Scale     = SchemaReader.GetValue(Idx_DBCOLUMN_SCALE);
              columnInfo.m_ColumnsRowset__IsUnique            = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_ISUNIQUE);
              columnInfo.m_ColumnsRowset__KeyColumn           = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_KEYCOLUMN);
              columnInfo.m_ColumnsRowset__IsAutoIncrement     = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_ISAUTOINCREMENT);
              columnInfo.m_ColumnsRowset__BaseSchemaName      = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_BASESCHEMANAME);
              columnInfo.m_ColumnsRowset__BaseCatalogName     = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_BASECATALOGNAME);
              columnInfo.m_ColumnsRowset__BaseTableName       = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_BASETABLENAME);
              columnInfo.m_ColumnsRowset__BaseColumnName      = Helper__GetOptionalColumnValue(SchemaReader, Idx_DBCOLUMN_BASECOLUMNNAME);
            }
            catch (Exception ex)
            {
              // Any failure while reading this row is wrapped with the inner exception kept and
              // E_FAIL added, naming the column's ordinal and name.
              OleDbException e = new OleDbException(ex);
              e.add_error(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__failed_to_load_the_col_ext_info_from_ColumnsRowset_2);
              e.push(columnInfo.m_iOrdinal).push(columnInfo.m_Name);
              e.raise();
            }
            // Moves to the next column only after a full match, so one skipped row never uses up a
            // column.
            i++;
          }
        } // extra rows in IColumnsRowset -- are not mistake
      }
      // Fewer matched rows than columns is an error. It reports how many matched, how many were
      // expected, and the first column left unmatched.
      if (i != iEnd)
      {
        var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__ColumnsRowset_contains_less_row_count_than_expected_4);
        e.push(i).push(iEnd);
        // i is less than iEnd here, so Columns[i] is the first column that got no metadata row.
        var columnInfo = Columns[i]; // throw
        e.push(columnInfo.m_iOrdinal).push(columnInfo.m_Name);
        e.raise();
      }
    }

    /// <summary>
    /// Resolves a metadata column's index by DBID. An ambiguous match always fails; a missing one
    /// fails only when required, and otherwise gives -1.
    /// </summary>
    private static int Helper__GetColumnIdx(Core_DataReader reader, tagDBID columnId, string columnIdSign, bool @required)
    {
      int firstIndex = -1;
      int secondIndex = -1;
      if (! reader.FindOrdinal(columnId, out firstIndex, out secondIndex))
      {
        // Ambiguity is checked before the required flag, so even an optional field that matches
        // two columns raises an error.
        if (secondIndex != -1)
          Helper__ThrowError__BindToColumnsRowsetCols_AmbiDbId(columnIdSign, firstIndex, secondIndex);

        if (@required)
          Helper__ThrowError__ReqColumnsRowsetColNotFound(columnIdSign);

        // -1 is the "absent optional field" marker that Helper__GetOptionalColumnValue recognises.
        return -1;
      }
      return firstIndex;
    }

    // --------------------------------------------------------------------

    private static object Helper__GetOptionalColumnValue(Core_DataReader reader, int ordinal)
    {
      // An optional metadata field the rowset didn't supply reads as DBNull, the same as a
      // provider-reported null.
      if (ordinal == -1)
        return DBNull.Value;

      return reader.GetValue(ordinal);
    }

    // --------------------------------------------------------------------

    private static bool Helper__Aplus1IsB(UIntPtr /*value*/ a, UIntPtr /*value*/ b)
    {
      // Both values are widened to ulong so the comparison works the same for 32-bit and 64-bit
      // UIntPtr.
      ulong ah = fendevio.lib.structure.UIntPtrUtils.ToNumeric(a);
      ulong bh = fendevio.lib.structure.UIntPtrUtils.ToNumeric(b);
      // Rejecting b <= a first means a == ulong.MaxValue can't wrap: MaxValue + 1 would be 0, but
      // b = 0 has already returned false here.
      if (bh <= ah)
        return false;
      return (ah + 1UL) == bh;
    }

    // --------------------------------------------------------------------

    private static void Helper__ThrowError__ColumnsRowsetBadSeqOfColumnNumber(object /*uptr*/ prevColumnOrdinalNumber, object /*uptr*/ curColumnOrdinalNumber, object curColumnName)
    {
      // Values are pushed as objects in the order previous number, current number, current column
      // name, which the three-argument message expects.
      var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__ColumnsRowset__bad_seq_of_column_numbers_3);
      e.push_object(prevColumnOrdinalNumber).push_object(curColumnOrdinalNumber).push_object(curColumnName);
      e.raise();
    }

    /// <summary>
    /// Raised when one required or optional DBID matches two columns of the metadata rowset; both
    /// indices are reported.
    /// </summary>
    private static void Helper__ThrowError__BindToColumnsRowsetCols_AmbiDbId(string columnIdSign, int firstIndex, int secondIndex)
    {
      var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__bind_to_ColumnsRowset_cols__ambi_dbid_3);
      e.push(columnIdSign).push(firstIndex).push(secondIndex);
      e.raise();
    }

    /// <summary>
    /// Raised only for fields Helper__LoadAdditionalColumnInfo marks as required.
    /// </summary>
    private static void Helper__ThrowError__ReqColumnsRowsetColNotFound(string columnIdSign)
    {
      var e = new OleDbException(HResultCode.E_FAIL, ErrSourceID.Core_DataReaderSchemaBuilder, ErrMessageID.data_reader__req_ColumnsRowset_col_not_found_1);
      e.push(columnIdSign);
      e.raise();
    }
  }

  // --------------------------------------------------------------------

  internal static class Core_DataReaderUtils
  {
    /// <summary>
    /// Valid ordinals are 0 to Count - 1; with 3 columns, -1 and 3 both throw an out-of-range error
    /// that carries the ordinal and the count.
    /// </summary>
    public static void CheckArgWithColumnIndex(Core_ColumnInfoContainer Columns, int ordinal)
    {
      int iLast = Columns.Count;
      // A container with zero columns rejects every ordinal, including 0.
      if (ordinal < 0 || ordinal >= iLast)
        Helper__ThrowArgError__BadColumnIndex(ordinal, iLast);
    }

    /// <summary>
    /// Resolves a column name to its ordinal in two passes, exact first, then inexact. Each pass
    /// fails if two columns match, and a name neither pass finds raises an invalid-argument error.
    /// </summary>
    public static int GetOrdinal(Core_ColumnInfoContainer Columns, string name, string root_method_name)
    {
      if (name == null)
        ThrowSysError.argument_is_null(ErrSourceID.OleDbDataReader, root_method_name, "name");

      // The inexact pass runs only when no exact match exists, so an exact hit is never overridden
      // by looser matches.
      int result = Helper__GetOrdinal__Exact(Columns, name);
      if (result != -1)
        return result;

      result = Helper__GetOrdinal__InExact(Columns, name);
      if (result != -1)
        return result;

      // The helper always throws; the return after it only satisfies the compiler's need for a
      // return value on every path.
      Helper__ThrowArgError__UnkColumnName(name);
      return -1;
    }

    // --------------------------------------------------------------------

    private static int Helper__GetOrdinal__Exact(Core_ColumnInfoContainer Columns, string name)
    {
      // A match counts only if it's unique. GetNextExact looks for a second column with the same
      // name, and finding one throws rather than picking the first.
      int result = Columns.ExactSearch(name);
      if (result == -1)
        return result;
      int next = Columns.GetNextExact(result);
      if (next == -1)
        return result;

      // The error names the requested name and both matching columns with their indices, so the
      // caller can tell which duplicates clash.
      Helper__ThrowError__AmbiguousSelectColumnByName(name, result, Columns[result].m_Name, next, Columns[next].m_Name); // throw

      return -1;
    }

    private static int Helper__GetOrdinal__InExact(Core_ColumnInfoContainer Columns, string name)
    {
      // Same uniqueness rule as the exact pass, applied to InExactSearch and GetNextInExact.
      int result = Columns.InExactSearch(name);
      if (result == -1)
        return result;
      int next = Columns.GetNextInExact(result);
      if (next == -1)
        return result;

      Helper__ThrowError__AmbiguousSelectColumnByName(name, result, Columns[result].m_Name, next, Columns[next].m_Name);

      return -1;
    }

    // --------------------------------------------------------------------

    private static void Helper__ThrowArgError__BadColumnIndex(int ordinal, int count)
    {
      // The record carries the bad ordinal and the column count, and is raised as an
      // argument-out-of-range error on "ordinal".
      var e = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbDataReader, ErrMessageID.columns_err__bad_index_2);
      e.push(ordinal).push(count);
      ThrowSysError.argument_out_of_range(e, "ordinal", ordinal);
    }

    /// <summary>
    /// Ambiguity is raised as an invalid operation, not an argument error, with the requested name
    /// and both clashing columns.
    /// </summary>
    private static void Helper__ThrowError__AmbiguousSelectColumnByName(string columnName, int index1, string name1, int index2, string name2)
    {
      var e = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.columns_err__indexof__ambiguous_select_by_name_5);
      e.push(columnName).push(index1).push(name1).push(index2).push(name2);
      ThrowSysError.invalid_operation(e);
    }

    /// <summary>
    /// An unknown name is raised as an invalid-argument error on the "name" parameter.
    /// </summary>
    private static void Helper__ThrowArgError__UnkColumnName(string columnName)
    {
      var e = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbDataReader, ErrMessageID.columns_err__unk_column_name_1);
      e.push(columnName);
      ThrowSysError.invalid_arg(e, "name");
    }
  }
}
