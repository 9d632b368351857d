// OleDbDataReader.cs

using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Threading;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb
{
	/// <summary>
	/// Public reader that exposes the data-reader contract over an internal Core_DataReader held in
	/// m_CoreDataReader. That object is swapped as the reader changes state: it starts detached,
	/// NextResult installs a rowset-backed or no-result reader, and deactivation installs a closed
	/// one. Nearly every public member follows one wrapper pattern. It locks through
	/// m_ComponentLifeManager, calls the matching Implementation__ method, and unlocks in a finally
	/// block. Result sets not yet reached wait in the m_ResultListHead linked list, which
	/// NextResult consumes one node at a time.
	/// </summary>
	public sealed class OleDbDataReader :
		DbDataReader, Core_IResourceController, Structure_IComponentLifeTerminator
	{
		#region Public methods

		/// <summary>
		/// Template for the wrappers below. Lock gets releaseLock by ref and the string naming the
		/// calling member. The finally block unlocks only when releaseLock is true, so a Lock call
		/// that throws before acquiring is never paired with an UnLock. PrepareConstrainedRegions
		/// marks the following try as a constrained execution region, which makes the finally block
		/// more likely to run even under asynchronous failures.
		/// </summary>
		public sbyte GetSByte(int ordinal)
		{
			sbyte retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetSByte");
				retVal = Implementation__GetSByte(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Provider-specific getter with no DbDataReader override. It uses the same lock wrapper
		/// and reads an unsigned 16-bit value through the core reader.
		/// </summary>
		public ushort GetUInt16(int ordinal)
		{
			ushort retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetUInt16");
				retVal = Implementation__GetUInt16(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Same wrapper as GetUInt16, for an unsigned 32-bit value.
		/// </summary>
		public uint GetUInt32(int ordinal)
		{
			uint retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetUInt32");
				retVal = Implementation__GetUInt32(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Same wrapper as GetUInt16, for an unsigned 64-bit value.
		/// </summary>
		public ulong GetUInt64(int ordinal)
		{
			ulong retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetUInt64");
				retVal = Implementation__GetUInt64(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Provider-specific getter for interval values. The conversion is done by the current core
		/// reader.
		/// </summary>
		public TimeSpan GetTimeSpan(int ordinal)
		{
			TimeSpan retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetTimeSpan");
				retVal = Implementation__GetTimeSpan(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Provider-specific getter for offset-aware date/time values. The conversion is done by
		/// the current core reader.
		/// </summary>
		public DateTimeOffset GetDateTimeOffset(int ordinal)
		{
			DateTimeOffset retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDateTimeOffset");
				retVal = Implementation__GetDateTimeOffset(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Whole-value overload that returns the complete binary value as a new array. The chunked
		/// override further down copies into a caller buffer instead, and both pass "GetBytes" as
		/// the member name.
		/// </summary>
		public byte[] GetBytes(int ordinal)
		{
			byte[] retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetBytes");
				retVal = Implementation__GetBytes(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Whole-value counterpart of the chunked GetChars override. It returns all characters of
		/// the field at once.
		/// </summary>
		public char[] GetChars(int ordinal)
		{
			char[] retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetChars");
				retVal = Implementation__GetChars(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Returns a nested reader for the field. GetDbDataReader routes to the same
		/// Implementation__GetData, so both entry points give identical results.
		/// </summary>
		public OleDbDataReader GetData(int ordinal)
		{
			OleDbDataReader retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetData");
				retVal =  Implementation__GetData(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Returns the field as an Array through the core reader. GetFieldValue&lt;T&gt; with T
		/// equal to Array takes the same path.
		/// </summary>
		public Array GetArray(int ordinal)
		{
			Array retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetArray");
				retVal =  Implementation__GetArray(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		#endregion Public methods

		#region Core_IResourceController members

		/// <summary>
		/// The reader counts as active until Implementation__Deactivate sets m_IsDeactivated to 1.
		/// Nothing in this class sets it back to 0.
		/// </summary>
		bool Core_IResourceController.Resource__IsActive()
		{
			return m_IsDeactivated == 0;
		}

		/// <summary>
		/// The reader hands no critical data to the resource controller.
		/// </summary>
		IDisposable Core_IResourceController.Resource__GetCriticalData()
		{
			return null;
		}

		/// <summary>
		/// Deactivation requested from outside uses TryLock, so if the lock is not obtained the
		/// call does nothing. It passes true, so even with CommandBehavior.CloseConnection the
		/// connection is left open on this path.
		/// </summary>
		void Core_IResourceController.Resource__Deactivate()
		{
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.TryLock(this, ref releaseLock);
				if (releaseLock)
					Implementation__Deactivate(true);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		#endregion

		#region Base methods

		/// <summary>
		/// Delegates to the current core reader, so the answer depends on which state object is
		/// installed.
		/// </summary>
		public override Type GetFieldType(int ordinal)
		{
			Type retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetFieldType");
				retVal = Implementation__GetFieldType(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// The core reader builds the enumerator and receives this reader together with the stored
		/// CommandBehavior.
		/// </summary>
		public override IEnumerator GetEnumerator()
		{
			IEnumerator retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetEnumerator");
				retVal =  Implementation__GetEnumerator();
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Whether rows exist is decided by the current core reader, not by this class.
		/// </summary>
		public override bool HasRows
		{
			get
			{
				bool retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_HasRows");
					retVal = Implementation__get_HasRows();
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Close passes false to Implementation__Deactivate, so a reader created with
		/// CommandBehavior.CloseConnection also closes its connection. A second Close finds
		/// m_Connection2 already null and does not close the connection again.
		/// </summary>
		public override void Close()
		{
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "Close");
				Implementation__Deactivate(false);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		/// Delegates to the core reader. A schema-only reader answers from its
		/// Core_DataReader__SchemaOnly.
		/// </summary>
		public override DataTable GetSchemaTable()
		{
			DataTable retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetSchemaTable");
				retVal = Implementation__GetSchemaTable();
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Uses the shared static name string, which is also passed to the "alive connection"
		/// errors that Implementation__NextResult can raise.
		/// </summary>
		public override bool NextResult()
		{
			bool retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, s__MethodName__NextResult);
				retVal = Implementation__NextResult();
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Row advance is handled entirely by the current core reader.
		/// </summary>
		public override bool Read()
		{
			bool retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "Read");
				retVal = Implementation__Read();
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// The stored m_Depth is passed to the core reader, which decides what to return. Both
		/// Create methods build readers with depth 0.
		/// </summary>
		public override int Depth
		{
			get
			{
				int retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_Depth");
					retVal = Implementation__get_Depth();
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// The closed state is reported by the core reader. After deactivation this is the
		/// Core_DataReader__Closed instance.
		/// </summary>
		public override bool IsClosed
		{
			get
			{
				bool retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_IsClosed");
					retVal = Implementation__get_IsClosed();
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// The underlying count is fixed at construction. The core reader may replace it through
		/// ReturnRecordsAffected.
		/// </summary>
		public override int RecordsAffected
		{
			get
			{
				int retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_RecordsAffected");
					retVal = Implementation__get_RecordsAffected();
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Column count comes from the current core reader, so it changes when NextResult moves to
		/// another rowset.
		/// </summary>
		public override int FieldCount
		{
			get
			{
				int retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_FieldCount");
					retVal = Implementation__get_FieldCount();
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override string GetDataTypeName(int ordinal)
		{
			string retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDataTypeName");
				retVal = Implementation__GetDataTypeName(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override string GetName(int ordinal)
		{
			string retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetName");
				retVal = Implementation__GetName(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Name lookup is done by the current core reader.
		/// </summary>
		public override int GetOrdinal(string name)
		{
			int retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetOrdinal");
				retVal = Implementation__GetOrdinal(name);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Ordinal indexer. It uses a distinct member name string so it can be told apart from the
		/// name-based indexer.
		/// </summary>
		public override object this[int ordinal]
		{
			get
			{
				object retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_Item(ordinal)");
					retVal = Implementation__get_Item(ordinal);
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Name-based indexer. The core reader resolves the column.
		/// </summary>
		public override object this[string name]
		{
			get
			{
				object retVal;
				bool releaseLock = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref releaseLock, "get_Item(name)");
					retVal = Implementation__get_Item(name);
				}
				finally
				{
					if (releaseLock)
						m_ComponentLifeManager.UnLock(this);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Null check is done by the current core reader.
		/// </summary>
		public override bool IsDBNull(int ordinal)
		{
			bool retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "IsDBNull");
				retVal = Implementation__IsDBNull(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Typed read. The type dispatch happens in Implementation__GetFieldValue&lt;T&gt;, inside
		/// the lock.
		/// </summary>
		public override T GetFieldValue<T>(int ordinal)
		{
			T retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetFieldValue<T>");
				retVal = Implementation__GetFieldValue<T>(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override bool GetBoolean(int ordinal)
		{
			bool retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetBoolean");
				retVal = Implementation__GetBoolean(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override byte GetByte(int ordinal)
		{
			byte retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetByte");
				retVal = Implementation__GetByte(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Chunked read into a caller-supplied buffer. The offset and length handling belongs to
		/// the core reader.
		/// </summary>
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			long retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetBytes");
				retVal = Implementation__GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override char GetChar(int ordinal)
		{
			char retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetChar");
				retVal = Implementation__GetChar(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Chunked character read into a caller-supplied buffer. The offsets are interpreted by the
		/// core reader.
		/// </summary>
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			long retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetChars");
				retVal = Implementation__GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override DateTime GetDateTime(int ordinal)
		{
			DateTime retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDateTime");
				retVal = Implementation__GetDateTime(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override decimal GetDecimal(int ordinal)
		{
			decimal retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDecimal");
				retVal = Implementation__GetDecimal(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override double GetDouble(int ordinal)
		{
			double retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDouble");
				retVal = Implementation__GetDouble(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override float GetFloat(int ordinal)
		{
			float retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetFloat");
				retVal = Implementation__GetFloat(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override Guid GetGuid(int ordinal)
		{
			Guid retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetGuid");
				retVal = Implementation__GetGuid(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override short GetInt16(int ordinal)
		{
			short retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetInt16");
				retVal = Implementation__GetInt16(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override int GetInt32(int ordinal)
		{
			int retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetInt32");
				retVal = Implementation__GetInt32(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override long GetInt64(int ordinal)
		{
			long retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetInt64");
				retVal = Implementation__GetInt64(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		public override string GetString(int ordinal)
		{
			string retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetString");
				retVal = Implementation__GetString(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Text reader over a field. The current transaction is passed on by
		/// Implementation__GetTextReader.
		/// </summary>
		public override TextReader GetTextReader(int ordinal)
		{
			TextReader retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetTextReader");
				retVal =  Implementation__GetTextReader(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Stream over a field. The current transaction is passed on by Implementation__GetStream.
		/// </summary>
		public override Stream GetStream(int ordinal)
		{
			Stream retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetStream");
				retVal =  Implementation__GetStream(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Untyped read. It is also the fallback used by GetFieldValue&lt;T&gt; for unlisted types.
		/// </summary>
		public override object GetValue(int ordinal)
		{
			object retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetValue");
				retVal = Implementation__GetValue(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Fills the caller's array. The returned count comes from the core reader.
		/// </summary>
		public override int GetValues(object[] values)
		{
			int retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetValues");
				retVal = Implementation__GetValues(values);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// Base-class hook for nested readers. It shares Implementation__GetData with the public
		/// GetData but uses its own member name.
		/// </summary>
		protected override DbDataReader GetDbDataReader(int ordinal)
		{
			DbDataReader retVal;
			bool releaseLock = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref releaseLock, "GetDbDataReader");
				retVal =  Implementation__GetData(ordinal);
			}
			finally
			{
				if (releaseLock)
					m_ComponentLifeManager.UnLock(this);
			}
			return retVal;
		}

		/// <summary>
		/// No lock is taken here. Disposal is handed to m_ComponentLifeManager together with this
		/// instance and the disposing flag.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			m_ComponentLifeManager.Dispose(this, disposing);
		}

		#endregion

		#region Structure_IComponentLifeTerminator Members

		/// <summary>
		/// Raises the object-disposed error tagged with this reader's error source and the member
		/// name supplied by the caller.
		/// </summary>
		void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string execMethodName)
		{
			ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.OleDbDataReader, execMethodName);
		}

		/// <summary>
		/// Does work only when disposing is true. Deactivation runs first because it locks m_Guard,
		/// which is cleared just after. The closed core reader installed by deactivation is then
		/// taken out and disposed, and the COM provider and guard references are dropped.
		/// </summary>
		void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
		{
			if (disposing)
			{
				Implementation__Deactivate(false);
				Core_DataReader _CoreDataReader = Interlocked.Exchange(ref m_CoreDataReader, null);
				Interlocked.Exchange(ref m_ComApiProvider, null);
				Interlocked.Exchange(ref m_Guard, null);
				if (_CoreDataReader != null)
					_CoreDataReader.Dispose();
			}
		}

		#endregion Structure_IComponentLifeTerminator Members

		#region Private methods

		//--- Additional methods for thread-safeness ---
		//
		internal Core_DataReader Dangerous__SetCoreDataReader(Core_DataReader NewDataReader, Core_DataReader PrevDataReader)
		{
			// Compare-and-swap: m_CoreDataReader becomes NewDataReader only if it still holds
			// PrevDataReader. The previous value is always returned. A caller knows the swap
			// happened when the returned value equals PrevDataReader.
			return Interlocked.CompareExchange(ref m_CoreDataReader, NewDataReader, PrevDataReader);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private Type Implementation__GetFieldType(int ordinal)
		{
			return m_CoreDataReader.GetFieldType(ordinal);
		}

		/// <summary>
		/// The core reader receives this wrapper and the stored behavior flags.
		/// </summary>
		private IEnumerator Implementation__GetEnumerator()
		{
			return m_CoreDataReader.GetEnumerator(this, m_commandBehavior);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private bool Implementation__get_HasRows()
		{
			return m_CoreDataReader.HasRows();
		}

		/// <summary>
		/// All state changes happen under m_Guard. The flag is set, a fresh closed reader replaces
		/// the current one so later calls reach a closed state instead of null, and the pending
		/// result list, connections and transaction are detached. The displaced objects are
		/// disposed inside the lock. Closing the connection happens after the lock is released.
		/// </summary>
		private void Implementation__Deactivate(bool DeactivateOnly)
		{
			OleDbConnection _Connection2 = null;
			Core_Connection _CoreConnection2 = null;

			lock (m_Guard)
			{
				Interlocked.Exchange(ref m_IsDeactivated, 1);

				Core_DataReader _CoreDataReader = Interlocked.Exchange(
					ref m_CoreDataReader, Core_DataReader__Closed.Create() );

				Core_SingleResult _ResultListHead = Interlocked.Exchange(
					ref m_ResultListHead, null );

				_CoreConnection2 = Interlocked.Exchange(ref m_CoreConnection2, null);
				Interlocked.Exchange(ref m_Transaction2, null);
				_Connection2 = Interlocked.Exchange(ref m_Connection2, null);

				if (_CoreDataReader != null)
					_CoreDataReader.Dispose();

				if (_ResultListHead != null)
					Core_SingleResult.DisposeList(_ResultListHead);
			}
			// The connection is closed only when three things hold: the caller asked for more than
			// deactivation, CloseConnection was requested, and this call is the one that took the
			// non-null connection. Since the exchange above clears m_Connection2, at most one call
			// closes it.
			if ( (! DeactivateOnly) &&
				 (m_commandBehavior & CommandBehavior.CloseConnection) == CommandBehavior.CloseConnection &&
				 (_Connection2 != null) )
			{
				_Connection2.Internal__SafeClose(_CoreConnection2);
			}
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private DataTable Implementation__GetSchemaTable()
		{
			return m_CoreDataReader.GetSchemaTable();
		}

		/// <summary>
		/// Runs under m_Guard, the same lock used by Implementation__Deactivate, so moving to
		/// another result cannot interleave with deactivation. The connection wrapper and then the
		/// core connection must be lockable, otherwise an invalid-operation error is raised. Only
		/// the locks actually acquired are released.
		/// </summary>
		private bool Implementation__NextResult()
		{
			bool retVal = false;
			
			lock (m_Guard)
			{
				// The current core reader is detached before the connection checks run. If a check
				// then throws, the reader stays in the detached state.
				Helper__DetachFromCurrentRecordset();

				bool connectionLocked = false;
				bool coreConnectionLocked = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					if (m_Connection2 != null)
					{
						m_Connection2.ComponentLife__TryLock(ref connectionLocked);
						if (!connectionLocked)
							Helper__ThrowError__ReqAliveConnection(s__MethodName__NextResult);
					}

					if (m_CoreConnection2 != null)
					{
						m_CoreConnection2.ComponentLife__TryLock(ref coreConnectionLocked);
						if (!coreConnectionLocked)
							Helper__ThrowError__ReqAliveCoreConnection(s__MethodName__NextResult);
					}

					// Both connection locks are held while results are consumed. This keeps the
					// connection from being closed underneath the rowset being opened.
					retVal = Helper__NextResult();
				}
				finally
				{
					// Unlocks happen in reverse order of acquisition: the core connection first,
					// then the connection wrapper.
					if (m_CoreConnection2 != null)
						if (coreConnectionLocked)
							m_CoreConnection2.ComponentLife__UnLock();
					if (m_Connection2 != null)
						if (connectionLocked)
							m_Connection2.ComponentLife__UnLock();
				}
			} // lock
			return retVal;
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private bool Implementation__Read()
		{
			return m_CoreDataReader.Read();
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private int Implementation__get_Depth()
		{
			return m_CoreDataReader.ReturnDepth(m_Depth);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private bool Implementation__get_IsClosed()
		{
			return m_CoreDataReader.IsClosedState();
		}

		/// <summary>
		/// m_RecordsAffected is an IntPtr and can exceed the int range on 64-bit. For example, a
		/// stored 3000000000 does not fit, so -1 is reported, while 42 passes through unchanged.
		/// </summary>
		private int Implementation__get_RecordsAffected()
		{
			int ra = -1;

			if (IntPtrUtils.CanConvertToInt32(m_RecordsAffected))
				ra = (int)m_RecordsAffected;

			return m_CoreDataReader.ReturnRecordsAffected(ra);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private int Implementation__get_FieldCount()
		{
			return m_CoreDataReader.GetFieldCount();
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private string Implementation__GetDataTypeName(int ordinal)
		{
			return m_CoreDataReader.GetDataTypeName(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private string Implementation__GetName(int ordinal)
		{
			return m_CoreDataReader.GetName(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private int Implementation__GetOrdinal(string name)
		{
			return m_CoreDataReader.GetOrdinal(name);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private bool Implementation__IsDBNull(int ordinal)
		{
			return m_CoreDataReader.IsDBNull(ordinal);
		}

		/// <summary>
		/// The requested type is first stripped of Nullable and then passed through the mapping
		/// unwrapping, so T = long? ends at Int64 and calls GetInt64. Each branch boxes the typed
		/// result and casts the box to T. This lets a boxed long unbox into either long or long?.
		/// </summary>
		private T Implementation__GetFieldValue<T>(int ordinal)
		{
			Type type = Structure_ADP.UnwrapNullableType(typeof(T));
			type = Structure_ADP.UnwrapMappingClrType(type);

			// The comparisons run in sequence and the first match wins. A type missing from this
			// list falls through to GetValue at the end.
			if (type.Equals(Structure_TypeCache.TypeOf__System_SByte))
				return (T)(object)m_CoreDataReader.GetSByte(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Int16))
				return (T)(object)m_CoreDataReader.GetInt16(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Int32))
				return (T)(object)m_CoreDataReader.GetInt32(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Int64))
				return (T)(object)m_CoreDataReader.GetInt64(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_Byte))
				return (T)(object)m_CoreDataReader.GetByte(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_UInt16))
				return (T)(object)m_CoreDataReader.GetUInt16(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_UInt32))
				return (T)(object)m_CoreDataReader.GetUInt32(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_UInt64))
				return (T)(object)m_CoreDataReader.GetUInt64(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_Decimal))
				return (T)(object)m_CoreDataReader.GetDecimal(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Single))
				return (T)(object)m_CoreDataReader.GetFloat(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Double))
				return (T)(object)m_CoreDataReader.GetDouble(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_Char))
				return (T)(object)m_CoreDataReader.GetChar(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_String))
				return (T)(object)m_CoreDataReader.GetString(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_Array_Byte))
				return (T)(object)m_CoreDataReader.GetBytes(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Array_Char))
				return (T)(object)m_CoreDataReader.GetChars(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_DateTime))
				return (T)(object)m_CoreDataReader.GetDateTime(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_DateTimeOffset))
				return (T)(object)m_CoreDataReader.GetDateTimeOffset(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_TimeSpan))
				return (T)(object)m_CoreDataReader.GetTimeSpan(ordinal);

			if (type.Equals(Structure_TypeCache.TypeOf__System_Boolean))
				return (T)(object)m_CoreDataReader.GetBoolean(ordinal);
			if (type.Equals(Structure_TypeCache.TypeOf__System_Guid))
				return (T)(object)m_CoreDataReader.GetGuid(ordinal);

			// Stream and TextReader requests get m_Transaction2, matching GetStream and
			// GetTextReader.
			if (type.Equals(Structure_TypeCache.TypeOf__SystemIO_Stream))
				return (T)(object)m_CoreDataReader.GetStream(ordinal, m_Transaction2);
			if (type.Equals(Structure_TypeCache.TypeOf__SystemIO_TextReader))
				return (T)(object)m_CoreDataReader.GetTextReader(ordinal, m_Transaction2);

			// A request for plain Array goes to the core reader's GetArray.
			if (type.Equals(Structure_TypeCache.TypeOf__System_Array))
				return (T)(object)m_CoreDataReader.GetArray(ordinal);

			// else (default): to deal with other types and unregistered CLR types
			return (T)m_CoreDataReader.GetValue(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private bool Implementation__GetBoolean(int ordinal)
		{
			return m_CoreDataReader.GetBoolean(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private byte Implementation__GetByte(int ordinal)
		{
			return m_CoreDataReader.GetByte(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private ushort Implementation__GetUInt16(int ordinal)
		{
			return m_CoreDataReader.GetUInt16(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private uint Implementation__GetUInt32(int ordinal)
		{
			return m_CoreDataReader.GetUInt32(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private ulong Implementation__GetUInt64(int ordinal)
		{
			return m_CoreDataReader.GetUInt64(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private byte[] Implementation__GetBytes(int ordinal)
		{
			return m_CoreDataReader.GetBytes(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private long Implementation__GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			return m_CoreDataReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private char Implementation__GetChar(int ordinal)
		{
			return m_CoreDataReader.GetChar(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private char[] Implementation__GetChars(int ordinal)
		{
			return m_CoreDataReader.GetChars(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private long Implementation__GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			return m_CoreDataReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private DateTime Implementation__GetDateTime(int ordinal)
		{
			return m_CoreDataReader.GetDateTime(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private TimeSpan Implementation__GetTimeSpan(int ordinal)
		{
			return m_CoreDataReader.GetTimeSpan(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private DateTimeOffset Implementation__GetDateTimeOffset(int ordinal)
		{
			return m_CoreDataReader.GetDateTimeOffset(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private decimal Implementation__GetDecimal(int ordinal)
		{
			return m_CoreDataReader.GetDecimal(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private double Implementation__GetDouble(int ordinal)
		{
			return m_CoreDataReader.GetDouble(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private float Implementation__GetFloat(int ordinal)
		{
			return m_CoreDataReader.GetFloat(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private Guid Implementation__GetGuid(int ordinal)
		{
			return m_CoreDataReader.GetGuid(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private sbyte Implementation__GetSByte(int ordinal)
		{
			return m_CoreDataReader.GetSByte(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private short Implementation__GetInt16(int ordinal)
		{
			return m_CoreDataReader.GetInt16(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private int Implementation__GetInt32(int ordinal)
		{
			return m_CoreDataReader.GetInt32(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private long Implementation__GetInt64(int ordinal)
		{
			return m_CoreDataReader.GetInt64(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private string Implementation__GetString(int ordinal)
		{
			return m_CoreDataReader.GetString(ordinal);
		}

		/// <summary>
		/// Passes the transaction captured at construction. After deactivation m_Transaction2 is
		/// null.
		/// </summary>
		private TextReader Implementation__GetTextReader(int ordinal)
		{
			return m_CoreDataReader.GetTextReader(ordinal, m_Transaction2);
		}

		/// <summary>
		/// Same as the text reader: the stored transaction goes with the request and is null once
		/// the reader is deactivated.
		/// </summary>
		private Stream Implementation__GetStream(int ordinal)
		{
			return m_CoreDataReader.GetStream(ordinal, m_Transaction2);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private object Implementation__GetValue(int ordinal)
		{
			return m_CoreDataReader.GetValue(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private object Implementation__get_Item(int ordinal)
		{
			return m_CoreDataReader.get_Item(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private object Implementation__get_Item(string name)
		{
			return m_CoreDataReader.get_Item(name);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private int Implementation__GetValues(object[] values)
		{
			return m_CoreDataReader.GetValues(values);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private OleDbDataReader Implementation__GetData(int ordinal)
		{
			return m_CoreDataReader.GetData(ordinal);
		}

		/// <summary>
		/// Delegates to the current core reader.
		/// </summary>
		private Array Implementation__GetArray(int ordinal)
		{
			return m_CoreDataReader.GetArray(ordinal);
		}

		/// <summary>
		/// Sums the non-negative per-result counts over the whole list, skipping negative ones. For
		/// example, counts 5, -1 and 3 give 8. If no entry is non-negative, for example all -1 or
		/// an empty list, the result is -1, as it is on overflow.
		/// </summary>
		private static IntPtr Helper__CalcRowsAffected(Core_SingleResult ResultListHead)
		{
			long result = IntPtrUtils.Zero;
			bool isCommonCaseWithResult = false;

			while (ResultListHead != null)
			{
				long curVal = IntPtrUtils.ToNumeric(ResultListHead.m_RowsAffected);
				if ( curVal >= 0 )
				{
					// Checks for overflow before adding: MaxValue - result < curVal is the same as
					// result + curVal > MaxValue, but cannot itself overflow.
					if (IntPtrUtils.MaxValue - result < curVal)
						return new IntPtr(-1);	// --->
					result += curVal;
					isCommonCaseWithResult = true;
				}
				ResultListHead = ResultListHead.m_Next;
			}

			if (! isCommonCaseWithResult)
				return new IntPtr(-1);			// --->
			if (result > IntPtrUtils.MaxValue)
				return new IntPtr(-1);			// --->
			return IntPtrUtils.ToIntPtr(result);
		}

		/// <summary>
		/// Pops results from the head of the list until one can be wrapped as a rowset reader or
		/// the list runs out. An invalid result is skipped. A result holding a stored exception
		/// raises it. A valid result that is not a rowset raises a not-supported error carrying its
		/// ordinal.
		/// </summary>
		private bool Helper__NextResult()
		{
			bool retVal = false;
			while ( ! retVal && m_ResultListHead != null)
			{
				Core_SingleResult SingleResult = null;	// it is Safe_D
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					// DO NOT INTERRUPT:
					//   this method prepares/moves to next result(s),
					//   so after assignment of 'SingleResult' it must be called immediately as
					//   non-interrupted operation
					//
					RuntimeHelpers.PrepareConstrainedRegions();
					try { }
					finally
					{
						// The increment and the pop sit in the finally block of an empty try, so
						// they complete together. Ordinals start at 1 because the counter starts
						// at 0. With [invalid, rowset], the first pass skips ordinal 1 and the
						// second attaches ordinal 2.
						m_CurrentResultOrdinalNumber++;
						SingleResult = Interlocked.Exchange(ref m_ResultListHead, m_ResultListHead.m_Next);
					}

					if (SingleResult.m_Exc != null)
						SingleResult.m_Exc.raise();

					// it follows from previous conditional statement that SingleResult.exc is not set

					if (SingleResult.IsInvalid)
						continue;

					// SingleResult is not empty, this is common case:

					if (Helper__TryConnectToRowset(SingleResult))
					{
						// Setting retVal ends the loop at the next condition check. The remaining
						// results stay queued for later NextResult calls.
						retVal = true;
						continue;
					}

					// else: unexpected gate type (i.e. unexpected type of COM object on Stmt result)

					Helper__ThrowError__UnexpectedTypeOfComObjectWithResult(m_CurrentResultOrdinalNumber);
				}
				finally
				{
					// The popped result is disposed at the end of every pass. This includes the
					// pass that raised its exception and the one that produced a reader.
					if (SingleResult != null)
						SingleResult.Dispose();
				}
			} // while

			// The list is exhausted without a readable rowset, so a no-result core reader is
			// installed and false is returned. Later calls find the list empty and return false
			// again.
			if (! retVal)
			{
				// there is not readable rowset object
				Helper__SwitchToActiveCoreDataReader(
					Core_DataReader__NoResult.Create() );
			}
			return retVal;
		}

		/// <summary>
		/// Runs inside the finally block of an empty try, so the switch to the detached state and
		/// the disposal of its returned object cannot be separated.
		/// </summary>
		private void Helper__DetachFromCurrentRecordset()
		{
			// DO NOT INTERRUPT:
			//    return value of 'SwitchToDetached'     (--v)
			//    should be disposed immediately
			//
			RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally
			{
				m_CoreDataReader.SwitchToDetached(this).Dispose();
			}
		}

		/// <summary>
		/// The outgoing core reader performs the switch and returns an object that is disposed at
		/// once. Any other object returned would be wrong here.
		/// </summary>
		private void Helper__SwitchToActiveCoreDataReader(Core_DataReader CoreDataReader)
		{
			// DO NOT INTERRUPT:
			//    return value of 'SwitchToActive'       (--v)
			//    should be disposed immediately
			// 	  (new CoreDataReader is returned back
			//     to the caller of this function)
			//
			RuntimeHelpers.PrepareConstrainedRegions();
			try { }
			finally
			{
				m_CoreDataReader.SwitchToActive(this, CoreDataReader).Dispose();
			}
		}

		/// <summary>
		/// Dangerous__Create returns null when the result cannot be wrapped as a rowset. The caller
		/// then reports an unexpected COM object type.
		/// </summary>
		private bool Helper__TryConnectToRowset(Core_SingleResult SingleResult)
		{
			Core_DataReader__FromRowset CoreDataReader = Core_DataReader__FromRowset.Dangerous__Create(
				null,
				m_Connection2,
				m_CoreConnection2,
				m_ComApiProvider,
				SingleResult,
				m_commandBehavior,
				true,	// isCurrentResultReader
				null,
				m_CanReadGroupColumnValues );

			if (CoreDataReader == null)
				return false;

			// this call performs dispose of previous 'Core_DataReader' object:
			//
			Helper__SwitchToActiveCoreDataReader(CoreDataReader);
			return true;
		}

		/// <summary>
		/// Raises an invalid-operation error naming the member that needed a live connection
		/// wrapper.
		/// </summary>
		private static void Helper__ThrowError__ReqAliveConnection(string MethodName)
		{
			ThrowSysError.invalid_operation(ErrSourceID.OleDbDataReader, ErrMessageID.common_err__for_exec_this_method_req_alive_connection__1, MethodName);
		}

		/// <summary>
		/// The error record takes two arguments, pushed in order: the member name, then the object
		/// that was not alive.
		/// </summary>
		private static void Helper__ThrowError__ReqAliveCoreConnection(string MethodName)
		{
			Core_ExceptionRecord exc = new Core_ExceptionRecord(
				HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.common_err__for_exec_this_method_req_alive_obj__2 );
			exc.push(MethodName).push("CoreConnection");
			ThrowSysError.invalid_operation(exc);
		}

		/// <summary>
		/// The ordinal passed in is the one counted by Helper__NextResult, so it numbers results
		/// from 1.
		/// </summary>
		private static void Helper__ThrowError__UnexpectedTypeOfComObjectWithResult(ulong StmtOrdinalNum)
		{
			ThrowSysError.not_supported(ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__unsupported_com_object_with_stmt_result_1, StmtOrdinalNum);
		}

		#endregion Private methods

		#region Private fields

		/// <summary>
		/// Controls member entry, disposal and the object-disposed error for this reader.
		/// </summary>
		private Structure_ComponentLifeManager m_ComponentLifeManager;
		/// <summary>
		/// An int rather than a bool so it can be written with Interlocked.Exchange: 0 means active
		/// and 1 means deactivated.
		/// </summary>
		private int m_IsDeactivated;
		private readonly CommandBehavior m_commandBehavior;
		private readonly bool m_CanReadGroupColumnValues;

		/// <summary>
		/// Taken from the core connection, or created new, in both constructors. The terminator
		/// sets it to null, so any code that locks it must run before disposal completes.
		/// </summary>
		private Core_MTGuard m_Guard;
		/// <summary>
		/// Cleared by deactivation. While it is set, NextResult requires that it can be locked.
		/// </summary>
		private Core_Connection__Opened m_CoreConnection2;
		private OleDbConnection m_Connection2;			// used only for "CommandBehavior.CloseConnection" option support
		private OleDbTransaction m_Transaction2;		// used to read BLOB values

		private IComApiProvider m_ComApiProvider;
		private readonly int m_Depth;

		/// <summary>
		/// The initializer is overwritten by both constructors.
		/// </summary>
		private readonly IntPtr m_RecordsAffected = DBConst.CountUnavailable;
		/// <summary>
		/// Head of the queue of unread results. NextResult pops nodes from it, and deactivation
		/// disposes whatever remains.
		/// </summary>
		private Core_SingleResult m_ResultListHead;
		/// <summary>
		/// Every reader begins in the detached state until a result is attached or a schema-only
		/// reader is passed in.
		/// </summary>
		private Core_DataReader m_CoreDataReader = Core_DataReader__Detached.Create();

		/// <summary>
		/// Counts results popped by Helper__NextResult and is used in the unsupported-type error.
		/// </summary>
		private ulong m_CurrentResultOrdinalNumber;
		/// <summary>
		/// A single name string shared by NextResult's lock call and its error helpers.
		/// </summary>
		private static string s__MethodName__NextResult = "NextResult";

		#endregion Private fields

		#region Constructors

		/// <summary>
		/// The rows-affected total is computed from the full result list before any result is
		/// consumed, so it covers every statement result.
		/// </summary>
		private OleDbDataReader(
			OleDbConnection Connection2,
			OleDbTransaction Transaction2,
			Core_Connection__Opened CoreConnection2,
			IComApiProvider comApiProvider,
			int Depth,
			Core_SingleResult ResultListHead,
			CommandBehavior commandBehavior,
			bool CanReadGroupColumnValues
		)
		{
			m_commandBehavior = commandBehavior;
			m_CanReadGroupColumnValues = CanReadGroupColumnValues;

			m_Connection2 = Connection2;
			m_Transaction2 = Transaction2;
			m_Guard = Core_Connection__Opened.Dangerous__GetGuardOrCreateNew(CoreConnection2);
			m_CoreConnection2 = CoreConnection2;

			m_ComApiProvider = comApiProvider;
			m_Depth = Depth;
			m_ResultListHead = ResultListHead;
			m_RecordsAffected = Helper__CalcRowsAffected(ResultListHead);
		}

		/// <summary>
		/// Builds a reader whose only content is the supplied schema-only core reader. No results
		/// are queued and the row count is unavailable.
		/// </summary>
		private OleDbDataReader(
			OleDbConnection Connection2,
			Core_Connection__Opened CoreConnection2,
			IComApiProvider comApiProvider,
			int Depth,
			Core_DataReader__SchemaOnly CoreDataReader,
			CommandBehavior commandBehavior
		)
		{
			// It is 'Schema Only' case:
			//

			m_commandBehavior = commandBehavior;
			m_CanReadGroupColumnValues = true; // no AccessVio / DBNull errors: schema only (no data).
			
			m_Connection2 = Connection2;
			m_Transaction2 = null;
			m_Guard = Core_Connection__Opened.Dangerous__GetGuardOrCreateNew(CoreConnection2);
			m_CoreConnection2 = CoreConnection2;

			m_ComApiProvider = comApiProvider;
			m_Depth = Depth;
			m_ResultListHead = null;          // no result sets !!!
			m_RecordsAffected = DBConst.CountUnavailable;
			m_CoreDataReader = CoreDataReader;

			// With an empty list, a later NextResult installs a no-result reader and returns
			// false.
			m_CurrentResultOrdinalNumber = 1; // => it is processed; no sence to call NextResult() !!!
		}

		/// <summary>
		/// Builds a reader with depth 0, optionally attaches the first result, and then registers
		/// the reader with the core connection. Any failure disposes the partly built reader and
		/// rethrows. Disposal runs deactivation, which releases any results left in the list.
		/// </summary>
		static internal OleDbDataReader Create(
			OleDbConnection Connection2,
			OleDbTransaction Transaction2,
			Core_Connection__Opened CoreConnection2,
			IComApiProvider comApiProvider,
			Core_SingleResult ResultListHead,
			bool MoveToFirstResult,
			CommandBehavior commandBehavior,
			bool CanReadGroupColumnValues
		)
		{
			OleDbDataReader dr = null;	// it is Safe_D
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				dr = new OleDbDataReader(
					Connection2,
					Transaction2,
					CoreConnection2,
					comApiProvider,
					0,					// Depth, private property of DataReader
					ResultListHead,
					commandBehavior,
					CanReadGroupColumnValues );

				// Helper__NextResult is called directly, without the member lock or connection
				// checks, because the reader has not yet been registered. When this is false, the
				// reader stays detached until the first NextResult call.
				if (MoveToFirstResult)
					dr.Helper__NextResult();
				
				Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, dr);
			}
			catch
			{
				if (dr != null)
					dr.Dispose();
				throw;
			}
			return dr;
		}

		/// <summary>
		/// Schema-only factory. Registration with the core connection and the cleanup on failure
		/// work as in the other Create.
		/// </summary>
		static internal OleDbDataReader Create(
			OleDbConnection Connection2,
			Core_Connection__Opened CoreConnection2,
			IComApiProvider comApiProvider,
			Core_DataReader__SchemaOnly CoreDataReader,
			CommandBehavior commandBehavior
		)
		{
			// It is 'Schema Only' case:
			//
			OleDbDataReader dr = null;	// it is Safe_D
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				dr = new OleDbDataReader(
					Connection2,
					CoreConnection2,
					comApiProvider,
					0,					// Depth, private property of DataReader
					CoreDataReader,
					commandBehavior );
				Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, dr);
			}
			catch
			{
				if (dr != null)
					dr.Dispose();
				throw;
			}
			return dr;
		}

		#endregion Constructors
	}
}
