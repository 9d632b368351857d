/*
 * Backs an OleDbDataReader when only column metadata exists and there is no row data. Field count,
 * names, types, native type names, ordinals and the schema table are all answered from the
 * Core_ColumnInfoContainer given to the constructor. Read and HasRows report that there are no
 * rows, and each value accessor, the indexers and GetEnumerator hand the method name to one helper
 * that reports an invalid-operation error. SwitchToDetached replaces the owning reader's core
 * object with a detached one, while SwitchToActive is rejected with a bug-check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using fendevio.data.oledb.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core;
using enumerator = System.Collections.IEnumerator;

/// <summary>
/// Core data reader with schema info only (without actual data).
/// </summary>
internal class Core_DataReader__SchemaOnly : Core_DataReader
{
	// data ...

	private readonly Core_ColumnInfoContainer m_Columns;

	// con-/destructors ...

	public Core_DataReader__SchemaOnly(Core_ColumnInfoContainer Columns) 
	{
		// The container is kept as passed and every metadata method reads it directly, so a null
		// argument fails only when the first metadata call dereferences it.
		m_Columns=Columns;
	} // Core_DataReader__SchemaOnly

	// methods ...

	public override Core_DataReader SwitchToDetached(OleDbDataReader DataReader)
	{
		// The detached core object is created before the swap so that the owning reader can be
		// repointed to it in a single call.
		Core_DataReader NewCoreDataReader=Core_DataReader__Detached.Create();
		// This object is passed as the expected current core object, and the call returns the core
		// object the reader held at that moment.
		Core_DataReader CurrCoreDataReader=DataReader.Dangerous__SetCoreDataReader(NewCoreDataReader, this);
		// If the returned object is not this one, another thread changed the reader's core object
		// between reads, and a bug-check is raised instead of continuing.
		if (!ReferenceEquals(this,CurrCoreDataReader))
			ThrowBugCheck.unexpected_mt_issue(ErrSourceID.Core_DataReader__SchemaOnly, "SwitchToDetached", "#001"); 
		// The previous core object is returned, which equals this once the check passes, rather
		// than the new detached object.
		return CurrCoreDataReader;
	} // SwitchToDetached

	public override Core_DataReader SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader)
	{
		// Switching back to active is not a valid transition from this state, so any call is
		// reported as a bug-check.
		ThrowBugCheck.unexpected_call__method_not_implemented(ErrSourceID.Core_DataReader__SchemaOnly, "SwitchToActive");
		return null;
	} // SwitchToActive

	public override bool   IsClosedState() 
	{
		return false;
	} // IsClosedState

	public override int ReturnDepth(int Depth)
	{
		return Depth;
	} // ReturnDepth

	public override int ReturnRecordsAffected(int RecordsAffected)
	{
		return RecordsAffected;
	} // ReturnRecordsAffected

	public override int GetFieldCount() 
	{
		// With no columns this is 0, which still differs from a closed reader because
		// IsClosedState stays false.
		return m_Columns.Count;
	} // GetFieldCount

	public override string GetName(int ordinal) /* throws */ 
	{
		// The ordinal is validated against the container before its indexer is used, so an
		// out-of-range index raises this library's error and not a raw indexing failure.
		Helper__CheckArgWithColumnIndex(ordinal);
		return m_Columns[ordinal].m_Name;
	} // GetName

	public override int GetOrdinal(string name)  
	{
		// The method name is passed to the shared lookup so that a failed name search reports
		// GetOrdinal as the failing call.
		return Core_DataReaderUtils.GetOrdinal(m_Columns, name, "GetOrdinal");
	} // GetOrdinal

	public override bool FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex)
	{
		// The column ID is passed by ref to the container, but only the local parameter copy can
		// be changed, not the caller's value.
		return m_Columns.FindOrdinal(ref columnID, out firstIndex, out secondIndex);
	} // FindOrdinal

	public override Type GetFieldType(int ordinal) /* throws */ 
	{
		Helper__CheckArgWithColumnIndex(ordinal);
		return m_Columns[ordinal].m_FieldType;
	} // GetFieldType

	public override string GetDataTypeName(int ordinal) /* throws */ 
	{
		Helper__CheckArgWithColumnIndex(ordinal);
		// The name shown is the native description's name from the column's type descriptor, not
		// the name of the CLR field type.
		return m_Columns[ordinal].m_TypeDescr.NativeDescr.Name;
	} // GetDataTypeName

	public override DataTable GetSchemaTable() 
	{
		// The error source tells the container to report any schema-building failure as coming
		// from OleDbDataReader.
		return m_Columns.GetSchemaTable(ErrSourceID.OleDbDataReader);
	} // GetSchemaTable

	public override bool HasRows() 
	{
		// No row data is ever held, so this is false even when columns exist.
		return false;
	} // HasRows
	
	public override bool Read() 
	{
		// The first call already returns false, so a standard read loop ends at once and never
		// reaches the throwing accessors below.
		return false;
	} // Read

	public override enumerator GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior) 
	{
		// Enumeration would build rows from data, so it counts as incorrect use here.
		Helper__ThrowError__IncorrectUse("GetEnumerator");
		return null;
	} // GetEnumerator

	public override bool IsDBNull(int ordinal) /* throws */ 
	{
		// From here on, each accessor that needs row data fails the same way, whatever ordinal it
		// is given, and the ordinal is not validated first.
		Helper__ThrowError__IncorrectUse("IsDBNull");
		return false;
	} // IsDBNull

	public override sbyte GetSByte(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetSByte");
		return 0;
	} // GetSByte

	public override short GetInt16(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetInt16");
		return 0;
	} // GetInt16

	public override int GetInt32(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetInt32");
		return 0;
	} // GetInt32

	public override long GetInt64(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetInt64");
		return 0;
	} // GetInt64

	public override byte GetByte(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetByte");
		return 0;
	} // GetByte

	public override ushort GetUInt16(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetUInt16");
		return 0;
	} // GetUInt16

	public override uint GetUInt32(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetUInt32");
		return 0;
	} // GetUInt32

	public override ulong GetUInt64(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetUInt64");
		return 0;
	} // GetUInt64

	public override nuint GetUIntPtr(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetUIntPtr");
		return 0;
	} // GetUIntPtr

	public override float GetFloat(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetFloat");
		return 0;
	} // GetFloat

	public override double GetDouble(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetDouble");
		return 0;
	} // GetDouble

	public override decimal GetDecimal(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetDecimal");
		return 0;
	} // GetDecimal

	public override bool GetBoolean(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetBoolean");
		return false;
	} // GetBoolean

	public override Guid GetGuid(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetGuid");
		return Guid.Empty;
	} // GetGuid

	public override DateTime GetDateTime(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetDateTime");
		return DateTime.MinValue;
	} // GetDateTime

	public override TimeSpan GetTimeSpan(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetTimeSpan");
		return TimeSpan.Zero;
	} // GetTimeSpan

	public override DateTimeOffset GetDateTimeOffset(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetDateTimeOffset");
		return DateTimeOffset.MinValue;
	} // GetDateTimeOffset

	public override string GetString(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetString");
		return null;
	} // GetString

	public override char GetChar(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetChar");
		return '\0';
	} // GetChar

	public override byte[] GetBytes(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetBytes");
		return null;
	} // GetBytes

	public override long GetBytes(int ordinal, /* data offset */ long dataOffset, /* buffer */ byte[] buffer, /* buffer offset */ int bufferOffset, int length) /* throws */
	{
		Helper__ThrowError__IncorrectUse("GetBytes");
		return 0;
	} // GetBytes

	public override char[] GetChars(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetChars");
		return null;
	} // GetChars

	public override long GetChars(int ordinal, /* data offset */ long dataOffset, /* buffer */ char[] buffer, /* buffer offset */ int bufferOffset, int length) /* throws */
	{
		Helper__ThrowError__IncorrectUse("GetChars");
		return 0;
	} // GetChars

	public override OleDbDataReader GetData(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetData");
		return null;
	} // GetData

	public override TextReader GetTextReader(int ordinal, OleDbTransaction Transaction) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetTextReader");
		return null; // not reachable
	} // GetTextReader

	public override Stream GetStream(int ordinal, OleDbTransaction Transaction) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetStream");
		return null;
	} // GetStream

	public override Array GetArray(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetArray");
		return null;
	} // GetArray

	public override object GetValue(int ordinal) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetValue");
		return null;
	} // GetValue

	public override object get_Item(int ordinal)
	{
		//get
		{
			Helper__ThrowError__IncorrectUse("get_Item(ordinal)");
			return null;
		} // get
	} // this[int ordinal]

	public override object get_Item(string name)
	{
		//get
		{
			Helper__ThrowError__IncorrectUse("get_Item(name)");
			return null;
		} // get 
	} // this[string name]

	public override int GetValues(object[] values) /* throws */ 
	{
		Helper__ThrowError__IncorrectUse("GetValues");
		return 0;
	} // GetValues

	// internal stuff ...

	private void Helper__CheckArgWithColumnIndex(int ordinal) 
	{
		// Kept in one helper so that GetName, GetFieldType and GetDataTypeName share the same
		// range check against the same container.
		Core_DataReaderUtils.CheckArgWithColumnIndex(m_Columns, ordinal);
	} // Helper__CheckArgWithColumnIndex

	private static void Helper__ThrowError__IncorrectUse(string method_name)
	{
		// The message takes one argument, the caller's method name, so the error says which member
		// was misused.
		ThrowSysError.invalid_operation(ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__incorrect_use_of_SchemaOnly_reader_1, method_name);
	} // Helper__ThrowError__IncorrectUse

} // class Core_DataReader__SchemaOnly
