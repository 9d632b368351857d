/*
 * Implements a serializable COM exception that carries an HRESULT and an ordered list of error
 * records, each holding a source, a message ID and arguments. The constructors start from a bare
 * code, a message ID, another exception, or a finished COM call whose error info can become an
 * OleAutoErrorRecord. add_error appends a record and makes it current, and the chained push
 * methods then append arguments to that current record. Message and Source are composed on each
 * read from the records. Serialization stores both the list and the current record, and they are
 * checked again after loading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using fendevio.lib.structure;

namespace fendevio.lib.com
{
[Serializable] public sealed class t_com_error : Exception, IErrorRecords
{
	private const	com_err_src_id	c_src_id						= com_err_src_id.t_com_error;
	/// <summary>
	/// These are the keys under which the record list and the current record are stored in
	/// SerializationInfo. Renaming them means data written under the old keys is no longer read.
	/// </summary>
	private const	string			c_member_name__m_records		= "fendevio.lib.com.t_com_error.m_records";
	private const	string			c_member_name__m_cur_record		= "fendevio.lib.com.t_com_error.m_cur_record";
	// --------
	private List<IErrorRecord>		m_records;
	/// <summary>
	/// This is the record that push arguments go to. When it is set, it is the last entry of
	/// m_records: add_error sets it after appending, add clears it, and CheckDeserializedState
	/// enforces this after loading.
	/// </summary>
	private t_com_error_record		m_cur_record;
	/// <summary>
	/// Takes the records and the inner exception from the unpacked data. The empty base message
	/// does not show, because Message is overridden.
	/// </summary>
	private t_com_error(HResultCode err_code, fendevio.lib.structure.ErrorUtils.tag_unpack_ExceptionData exc_data) : base(string.Empty, exc_data.innerException)
	{
		m_records = exc_data.err_records;
		HResult = (int)err_code;
	}
	/// <summary>
	/// The code is mapped from the inner exception, and its unpacked records become this error's
	/// records.
	/// </summary>
	internal t_com_error(Exception innerException) : this(ErrorUtils.MapExceptionToHResultCode(innerException), fendevio.lib.structure.ErrorUtils.UnpackException(innerException)) { }
	internal t_com_error(HResultCode err_code)
	{ HResult = (int)err_code; }
	internal t_com_error(HResultCode err_code, com_err_msg_id msg_id)
	{
		HResult = (int)err_code;
		add_error(err_code, msg_id);
	}
	internal t_com_error(HResultCode err_code, com_err_src_id src_id, com_err_msg_id msg_id)
	{
		HResult = (int)err_code;
		add_error(err_code, src_id, msg_id);
	}
	/// <summary>
	/// Copies the call's result code. Only a non-null, valid error-info pointer is offered to
	/// TryCreate, and a null result from it adds no record.
	/// </summary>
	internal t_com_error(t_com_call_result call_result)
	{
		HResult = (int)call_result.ResultErrorCode;
		t_com_ptr spUnkErrorInfo = call_result.UnkErrorInfo;
		if (spUnkErrorInfo == null)
		{
			return;
		}
		if ( spUnkErrorInfo.IsInvalid)
		{
			return;
		}
		ole_auto.OleAutoErrorRecord err_rec = ole_auto.OleAutoErrorRecord.TryCreate(call_result.ComApiProvider, call_result.ResultErrorCode, spUnkErrorInfo);
		if (err_rec != null)
		{
			this.add(err_rec);
		}
	}
	// -------- serialize
	private t_com_error(SerializationInfo si, StreamingContext sc) : base(si, sc)
	{
		SerializationUtils.ReadValue(si, c_member_name__m_records, out m_records);
		SerializationUtils.ReadValue(si, c_member_name__m_cur_record, out m_cur_record);
	}
	/// <summary>
	/// Runs after deserialization. Checks #001 to #003 require a set current record to be the last
	/// entry of a non-empty list, and #004 rejects any null record. Each failed check throws a
	/// serialization error through throw_bug_check.
	/// </summary>
	[OnDeserialized] void CheckDeserializedState(StreamingContext sc)
	{
		if (m_cur_record != null)
		{
			if (m_records == null)				{ throw_bug_check.deserialization__wrong_state(com_err_src_id.t_com_error, "#001"); }
			if (ArrayUtils.Empty(m_records))				{ throw_bug_check.deserialization__wrong_state(com_err_src_id.t_com_error, "#002"); }
			if (m_cur_record != ArrayUtils.Back(m_records))	{ throw_bug_check.deserialization__wrong_state(com_err_src_id.t_com_error, "#003"); }
		}
		if (m_records != null)
		{
			if (m_records.FindIndex((IErrorRecord x) => (x == null)) != -1)
			{ throw_bug_check.deserialization__wrong_state(com_err_src_id.t_com_error, "#004"); }
		}
	}
	// -------- methods
	public void raise()
	{
		throw this;
	}
	/// <summary>
	/// Appends a record built elsewhere and clears the current record. Following push calls
	/// therefore have no target until add_error sets a new one.
	/// </summary>
	internal t_com_error @add(IErrorRecord err_record)
	{
		if (m_records == null)
		{ m_records = new List<IErrorRecord>(); }
		m_records.Add(err_record);
		m_cur_record = null;
		return this;
	}
	internal t_com_error add_error(HResultCode err_code, com_err_msg_id msg_id)
	{
		t_com_error_record err_rec = new t_com_error_record(err_code, msg_id);
		this.add(err_rec);
		m_cur_record = err_rec;
		return this;
	}
	internal t_com_error add_error(HResultCode err_code, com_err_src_id src_id, com_err_msg_id msg_id)
	{
		t_com_error_record err_rec = new t_com_error_record(err_code, src_id, msg_id);
		this.add(err_rec);
		m_cur_record = err_rec;
		return this;
	}
	// -------- push
	internal t_com_error push(byte value) { return push_object(value); }
	internal t_com_error push(UInt16 value) { return push_object(value); }
	internal t_com_error push(UInt32 value) { return push_object(value); }
	internal t_com_error push(UInt64 value) { return push_object(value); }
	internal t_com_error push(UIntPtr value) { return push_object(value); }
	internal t_com_error push(sbyte value) { return push_object(value); }
	internal t_com_error push(Int16 value) { return push_object(value); }
	internal t_com_error push(Int32 value) { return push_object(value); }
	internal t_com_error push(Int64 value) { return push_object(value); }
	internal t_com_error push(IntPtr value) { return push_object(value); }
	internal t_com_error push(float value) { return push_object(value); }
	internal t_com_error push(double value) { return push_object(value); }
	internal t_com_error push(bool value) { return push_object(value); }
	internal t_com_error push(string value) { return push_object(value); }
	internal t_com_error push(System.Guid value) { return push_object(value); }
	internal t_com_error push(HResultCode value) { return push_object(value); }
	internal t_com_error push(com_err_src_id value) { return push_object(value); }
	internal t_com_error push(fendevio.lib.ole_auto.VarTypeCode value) { return push_object(value); }
	internal t_com_error push(fendevio.lib.oledb.DBKINDENUM value) { return push_object(value); }
	internal t_com_error push_object(object value)
	{
		m_cur_record.push_object(value);
		return this;
	}
	// ######################## Exception ##############################
	public HResultCode 	ErrorCode
	{
		get { return (HResultCode)HResult; }
	}
	public override string Message
	{
		get
		{
			// With no records, the message is just the formatted error code. Records from one
			// source are listed without source names, and records from mixed sources are listed
			// with each record's source name.
			if (GetRecordCount() == 0)
			{ return Internal_ErrResourceUtils.FormatMessage(null, com_err_msg_id.com_code_error_1, ErrorCode); }
			if (fendevio.lib.structure.ErrorUtils.ErrorsFromOneSource(m_records, null))
			{ return fendevio.lib.structure.ErrorUtils.BuildMessageList(m_records, null, null); }
			return fendevio.lib.structure.ErrorUtils.BuildMessageList(m_records, null, Helper__GetSourceName);
		}
	}
	public override string Source
	{
		get
		{
			// Gives the unknown-source name when there are no records, the first record's source
			// when all records share one source, and otherwise the multiple-sources name.
			if (GetRecordCount() == 0)
			{ return Internal_ErrResourceUtils.GetSourceName(null, com_err_src_id.unknown_source); }
			if (fendevio.lib.structure.ErrorUtils.ErrorsFromOneSource(m_records, null))
			{ return Helper__GetSourceName(m_records[0], null); }
			return Internal_ErrResourceUtils.GetSourceName(null, com_err_src_id.multiple_sources);
		}
	}
	// ######################## IErrorRecords ##############################
	public int GetRecordCount()
	{
		if (m_records == null)
		{ return 0; }
		return m_records.Count;
	}
	/// <summary>
	/// Has no check of its own; the index goes straight to the list, which must already exist, so
	/// callers stay within 0 to GetRecordCount() - 1.
	/// </summary>
	public IErrorRecord GetRecord(int index)
	{
		return m_records[index];
	}
	// ######################## ISerializable ##############################
	public override void GetObjectData(SerializationInfo si, StreamingContext cs)
	{
		base.GetObjectData(si, cs);
		SerializationUtils.WriteValue(si, c_member_name__m_records, m_records);
		SerializationUtils.WriteValue(si, c_member_name__m_cur_record, m_cur_record);
	}
	/// <summary>
	/// A record with a null or empty source falls back to the localized unknown-source name, using
	/// the culture resolved from the passed ID.
	/// </summary>
	private static string Helper__GetSourceName(IErrorRecord err_record, object culture_id)
	{
		string src_name = err_record.GetSource(culture_id);
		if (!string.IsNullOrEmpty(src_name))
		{
			return src_name;
		}
		return Internal_ErrResourceUtils.GetSourceName(fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID(culture_id), com_err_src_id.unknown_source);
	}
} // t_COM_error
} // END OF namespace fendevio.lib.com
