using System;
using System.Data;
using System.Data.Common;
using System.IO;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core;
using enumerator = System.Collections.IEnumerator;

/// <summary>
/// Core data reader with no result: no command execution results
/// </summary>
internal sealed class Core_DataReader__NoResult : Core_DataReader
{
	// data ...

	private static readonly Core_DataReader sm_SingleInstance = new Core_DataReader__NoResult();

	// con-/destructors ...

	private Core_DataReader__NoResult() { } // can not construct explicitly

	/// <summary>
	/// Hands out one shared stateless instance; callers must not expect a distinct object per
	/// command, and reference comparisons against it are meaningful.
	/// </summary>
	public static Core_DataReader Create() 
	{
		return sm_SingleInstance;
	} // Create

	// methods ...

	public override Core_DataReader SwitchToDetached(OleDbDataReader DataReader)
	{
		// The shared instance holds no per-reader state, so detaching changes nothing and the same
		// instance stays in place.
		return this;
	} // SwitchToDetached

	public override Core_DataReader SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader)
	{
		// Reactivating is allowed only when the caller passes this same shared instance back; any
		// other reader is treated as an internal error.
		if (this==CoreDataReader)
			return this;
		ThrowBugCheck.unexpected_call__method_not_implemented(ErrSourceID.Core_DataReader__NoResult, "SwitchToActive"); 
		// The bug check above throws, so this return exists only to satisfy the compiler.
		return null; // not reachable
	} // SwitchToActive

	public override bool   IsClosedState() 
	{
		// A no-result reader still counts as open; closing is tracked by other states, not here.
		return false;
	} // IsClosedState

	public override int  GetFieldCount() 
	{
		// No result set means zero columns, so any ordinal passed to the accessors below is out of
		// range by definition.
		return 0;
	} // GetFieldCount
	
	public override int ReturnDepth(int Depth)
	{
		// Depth and affected-record count are kept by the outer reader and passed through
		// unchanged.
		return Depth;
	} // ReturnDepth

	public override int ReturnRecordsAffected(int RecordsAffected)
	{
		return RecordsAffected;
	} // ReturnRecordsAffected

	public override string GetName(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetName");
		return null; // not reachable
	} // GetName

	public override int GetOrdinal(string name)  
	{
		Helper__ThrowError__NoResult("GetOrdinal");
		return -1; // not reachable
	} // GetOrdinal

	public override bool FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex)
	{
		Helper__ThrowError__NoResult("FindOrdinal(columnID,...)");
		firstIndex=-1;
		secondIndex=-1;
		return false; // not reachable
	} // FindOrdinal

	public override Type GetFieldType(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetFieldType");
		return null; // not reachable
	} // GetFieldType

	public override string GetDataTypeName(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetDataTypeName");
		return null; // not reachable
	} // GetDataTypeName

	public override DataTable GetSchemaTable() 
	{
		// Returns an empty schema table rather than null, so callers can walk its rows without a
		// null check.
		return Core_DataReaderSchemaBuilder.GetEmpty();
	} // GetSchemaTable

	public override bool HasRows() 
	{
		return false;
	} // HasRows
	
	public override bool Read() 
	{
		// Always false, so a read loop ends at once without touching any column accessor.
		return false;
	} // Read

	public override enumerator GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior) 
	{
		// Enumeration is still allowed and simply yields nothing; the close-connection flag is
		// forwarded so the connection can be closed when enumeration ends.
		return new DbEnumerator(ParentReader, commandBehavior.HasFlag(CommandBehavior.CloseConnection));
	} // GetEnumerator

	public override bool IsDBNull(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("IsDBNull");
		return false; // not reachable
	} // IsDBNull

	public override sbyte GetSByte(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetSByte");
		return 0; // not reachable
	} // GetSByte

	public override short GetInt16(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetInt16");
		return 0; // not reachable
	} // GetInt16

	public override int GetInt32(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetInt32");
		return 0; // not reachable
	} // GetInt32

	public override long GetInt64(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetInt64");
		return 0; // not reachable
	} // GetInt64

	public override byte GetByte(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetByte");
		return 0; // not reachable
	} // GetByte

	public override ushort GetUInt16(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetUInt16");
		return 0; // not reachable
	} // GetUInt16

	public override uint GetUInt32(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetUInt32");
		return 0; // not reachable
	} // GetUInt32

	public override ulong GetUInt64(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetUInt64");
		return 0; // not reachable
	} // GetUInt64

	public override nuint GetUIntPtr(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetUIntPtr");
		return 0; // not reachable
	} // GetUIntPtr

	public override float GetFloat(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetFloat");
		return 0; // not reachable
	} // GetFloat

	public override double GetDouble(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetDouble");
		return 0; // not reachable
	} // GetDouble

	public override decimal GetDecimal(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetDecimal");
		return 0; // not reachable
	} // GetDecimal

	public override bool GetBoolean(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetBoolean");
		return false; // not reachable
	} // GetBoolean

	public override Guid GetGuid(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetGuid");
		return Guid.Empty; // not reachable
	} // GetGuid

	public override DateTime GetDateTime(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetDateTime");
		return DateTime.MinValue; // not reachable
	} // GetDateTime

	public override TimeSpan GetTimeSpan(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetTimeSpan");
		return TimeSpan.Zero; // not reachable
	} // GetTimeSpan

	public override DateTimeOffset GetDateTimeOffset(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetDateTimeOffset");
		return DateTimeOffset.MinValue; // not reachable
	} // GetDateTimeOffset

	public override string GetString(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetString");
		return null; // not reachable
	} // GetString

	public override char GetChar(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetChar");
		return '\0'; // not reachable
	} // GetChar

	public override byte[] GetBytes(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetBytes");
		return null; // not reachable
	} // GetBytes

	public override long GetBytes(int ordinal, /* data offset */ long dataOffset, /* buffer */ byte[] buffer, /* buffer offset */ int bufferOffset, int length) /* throws */
	{
		Helper__ThrowError__NoResult("GetBytes");
		return 0; // not reachable
	} // GetBytes

	public override char[] GetChars(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetChars");
		return null; // not reachable
	} // GetChars

	public override long GetChars(int ordinal, /* data offset */ long dataOffset, /* buffer */ char[] buffer, /* buffer offset */ int bufferOffset, int length) /* throws */
	{
		Helper__ThrowError__NoResult("GetChars");
		return 0; // not reachable
	} // GetChars

	public override OleDbDataReader GetData(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetData");
		return null; // not reachable
	} // GetData

	public override TextReader GetTextReader(int ordinal, OleDbTransaction Transaction) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetTextReader");
		return null; // not reachable
	} // GetTextReader

	public override Stream GetStream(int ordinal, OleDbTransaction Transaction) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetStream");
		return null; // not reachable
	} // GetStream

	public override Array GetArray(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetArray");
		return null; // not reachable
	} // GetArray

	public override object GetValue(int ordinal) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetValue");
		return null; // not reachable
	} // GetValue

	public override object get_Item(int ordinal)
	{
		//get
		{
			Helper__ThrowError__NoResult("get_Item(ordinal)");
			return null; // not reachable
		} // get
	} // this[int ordinal]

	public override object get_Item(string name)
	{
		//get
		{
			Helper__ThrowError__NoResult("get_Item(name)");
			return null; // not reachable
		} // get
	} // this[string name]

	public override int GetValues(object[] values) /* throws */ 
	{
		Helper__ThrowError__NoResult("GetValues");
		return 0; // not reachable
	} // GetValues

	// internal stuff ...

	private static void Helper__ThrowError__NoResult(string method_name)
	{
		// Every column accessor ends here with an invalid-operation error naming the method,
		// because there is no row or column to read.
		ThrowSysError.invalid_operation(ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__no_result_1, method_name);
	} // Helper__ThrowError__NoResult

} // class Core_DataReader__NoResult
