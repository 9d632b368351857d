/*
 * Twelve exception classes each derive from one standard .NET exception and implement
 * IErrorRecords over a private list. The constructors pass an empty message to the base and fill
 * the list through t_exception_utils.CreateList, so that list holds zero or one record. Message
 * and Source are recomputed from the list through the same helper class on every read, so the
 * empty base message is never shown. For serialization, GetObjectData first lets the base write
 * its own fields and then adds the list under a key unique to the class, and the private
 * constructor reads it back under that key. The only non-private constructors are internal, so
 * instances come from this assembly, for example through throw_error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace fendevio.lib.structure.exceptions
{
////////////////////////////////////////////////////////////////////////////////
/// Exceptions raised by throw_error. Each is the matching .NET exception and also carries the
/// error record it was raised with (IErrorRecords); its HResult is the record's error code when
/// that is an HRESULT failure code (else the .NET default), and its Message and Source are built
/// from the record.
internal static class t_exception_utils
{
    /// <summary>
    /// A null record gives an empty list rather than null, so such an exception reports a record
    /// count of 0 and a null Source. At most one record is ever added here, so duplicates cannot
    /// arise.
    /// </summary>
    public static List<IErrorRecord> CreateList( IErrorRecord err_rec )
    {
        List<IErrorRecord> records = new List<IErrorRecord>();
        if ( err_rec != null )
            records.Add( err_rec );
        return records;
    }

    /// <summary>
    /// The text is produced by ErrorUtils.BuildMessageList on each call, with the two null
    /// arguments passed as they stand. Since the result depends only on the records, nothing from
    /// the empty base message reaches it.
    /// </summary>
    public static string GetMessage( List<IErrorRecord> records )
    {
        return ErrorUtils.BuildMessageList( records, null, null );
    }

    /// <summary>
    /// Only the first record names the source, and any later records are not consulted. A null or
    /// empty list gives null, and the base Exception.Source is never read.
    /// </summary>
    public static string GetSource( List<IErrorRecord> records )
    {
        if ( records == null || records.Count == 0 )
            return null;
        // null is passed as the culture id, which leaves the choice of culture to the record
        // itself.
        return records[0].GetSource( null );
    }

    /// <summary>
    /// A null list counts as empty, so callers can ask for the count before they call GetRecord
    /// without checking for null.
    /// </summary>
    public static int GetRecordCount( List<IErrorRecord> records )
    {
        return records == null ? 0 : records.Count;
    }
} // class t_exception_utils
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_argument_exception : ArgumentException, IErrorRecords
{
    /// <summary>
    /// arg_name becomes the base ParamName. Because Message is overridden, the name appears in the
    /// text only if the record's own message contains it. inner_exception may be null.
    /// </summary>
    internal t_argument_exception( IErrorRecord err_rec, string arg_name, Exception inner_exception )
        : base( string.Empty, arg_name, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        // Only negative codes replace HResult. HRESULT failure codes have the high bit set, so
        // they are negative as an int. A record code of 0 or any positive value leaves the
        // ArgumentException default in place.
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    /// <summary>
    /// This is the deserializing constructor. The base restores the standard exception fields
    /// first, and then the record list is read under the same key that GetObjectData wrote it with.
    /// </summary>
    private t_argument_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        // The base fields must be written first. Without this call, standard data such as the
        // stack trace and the inner exception would be lost on the round trip.
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    /// <summary>
    /// ArgumentException.Message normally adds the parameter name. This override replaces it
    /// entirely.
    /// </summary>
    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    /// <summary>
    /// The index goes straight to the list, so it must be in the range 0 to GetRecordCount() - 1.
    /// Any other value, including 0 on an empty list, throws ArgumentOutOfRangeException from
    /// List&lt;T&gt;.
    /// </summary>
    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    /// <summary>
    /// The key must stay identical between GetObjectData and the deserializing constructor, or
    /// records in earlier serialized data will not be found. Using the full class path keeps it
    /// distinct from the names the base exception writes.
    /// </summary>
    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_argument_exception.m_records";
    /// <summary>
    /// It is assigned only in the two constructors.
    /// </summary>
    private List<IErrorRecord> m_records;
} // class t_argument_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_argument_null_exception : ArgumentNullException, IErrorRecords
{
    /// <summary>
    /// The base argument order is parameter name first, then the empty message, so arg_name ends up
    /// in ParamName.
    /// </summary>
    internal t_argument_null_exception( IErrorRecord err_rec, string arg_name )
        : base( arg_name, string.Empty )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_argument_null_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    /// <summary>
    /// This replaces the ArgumentNullException text, which would otherwise describe the null
    /// parameter.
    /// </summary>
    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_argument_null_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_argument_null_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_argument_out_of_range_exception : ArgumentOutOfRangeException, IErrorRecords
{
    /// <summary>
    /// actual_value is kept in the base ActualValue property. Like ParamName, it is not part of
    /// Message, which comes only from the record.
    /// </summary>
    internal t_argument_out_of_range_exception( IErrorRecord err_rec, string arg_name, object actual_value )
        : base( arg_name, actual_value, string.Empty )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_argument_out_of_range_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    /// <summary>
    /// ArgumentOutOfRangeException normally appends the actual value to its message. Here the
    /// record text is used alone.
    /// </summary>
    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_argument_out_of_range_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_argument_out_of_range_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_invalid_operation_exception : InvalidOperationException, IErrorRecords
{
    /// <summary>
    /// inner_exception is null when throw_error.invalid_operation is called without a cause. In
    /// that case InnerException is null.
    /// </summary>
    internal t_invalid_operation_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_invalid_operation_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_invalid_operation_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_invalid_operation_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_object_disposed_exception : ObjectDisposedException, IErrorRecords
{
    /// <summary>
    /// object_name becomes ObjectName. ObjectDisposedException normally mentions that name in its
    /// message, but the override drops it unless the record supplies it.
    /// </summary>
    internal t_object_disposed_exception( IErrorRecord err_rec, string object_name )
        : base( object_name, string.Empty )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_object_disposed_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_object_disposed_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_object_disposed_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_overflow_exception : OverflowException, IErrorRecords
{
    /// <summary>
    /// throw_error.overflow always supplies the inner_exception argument, which may itself be null.
    /// </summary>
    internal t_overflow_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_overflow_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_overflow_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_overflow_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_serialization_exception : SerializationException, IErrorRecords
{
    /// <summary>
    /// The record list travels with the exception through the same GetObjectData and constructor
    /// pair as every other class here.
    /// </summary>
    internal t_serialization_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_serialization_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_serialization_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_serialization_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_out_of_memory_exception : OutOfMemoryException, IErrorRecords
{
    /// <summary>
    /// throw_error.out_of_memory passes null as inner_exception. The record list is still allocated
    /// here before the exception is thrown.
    /// </summary>
    internal t_out_of_memory_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_out_of_memory_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_out_of_memory_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_out_of_memory_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_not_supported_exception : NotSupportedException, IErrorRecords
{
    /// <summary>
    /// throw_error.not_supported has overloads that pass either null or a caller's exception as
    /// inner_exception.
    /// </summary>
    internal t_not_supported_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_not_supported_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_not_supported_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_not_supported_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_invalid_cast_exception : InvalidCastException, IErrorRecords
{
    /// <summary>
    /// The HResult chosen here from the record can be overwritten afterwards by
    /// Helper__SetErrorCode.
    /// </summary>
    internal t_invalid_cast_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_invalid_cast_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    /// <summary>
    /// This assigns HResult without the negative check used in the constructor, so any code, even 0
    /// or a positive value, replaces what the constructor set.
    /// </summary>
    internal void Helper__SetErrorCode( fendevio.lib.com.HResultCode error_code ) { HResult = (int)error_code; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_invalid_cast_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_invalid_cast_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_not_implemented_exception : NotImplementedException, IErrorRecords
{
    /// <summary>
    /// This works like the other constructors. A negative record code becomes HResult, and the
    /// NotImplementedException default remains otherwise.
    /// </summary>
    internal t_not_implemented_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_not_implemented_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_not_implemented_exception.m_records";
    private List<IErrorRecord> m_records;
} // class t_not_implemented_exception
////////////////////////////////////////////////////////////////////////////////
[Serializable]
public sealed class t_format_exception : FormatException, IErrorRecords
{
    /// <summary>
    /// The record's text becomes Message in place of the FormatException default. A negative record
    /// code becomes HResult.
    /// </summary>
    internal t_format_exception( IErrorRecord err_rec, Exception inner_exception )
        : base( string.Empty, inner_exception )
    {
        m_records = t_exception_utils.CreateList( err_rec );
        if ( err_rec != null && err_rec.GetErrorCode() < 0 )
            HResult = err_rec.GetErrorCode();
    }

    private t_format_exception( SerializationInfo si, StreamingContext sc )
        : base( si, sc )
    {
        SerializationUtils.ReadValue( si, c_member_name__m_records, out m_records );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc )
    {
        base.GetObjectData( si, sc );
        SerializationUtils.WriteValue( si, c_member_name__m_records, m_records );
    }

    public override string Message { get { return t_exception_utils.GetMessage( m_records ); } }

    public override string Source { get { return t_exception_utils.GetSource( m_records ); } }

    public int GetRecordCount() { return t_exception_utils.GetRecordCount( m_records ); }

    /// <summary>
    /// Valid indexes run from 0 to GetRecordCount() - 1. An exception built with a null record has
    /// no valid index.
    /// </summary>
    public IErrorRecord GetRecord( int index ) { return m_records[index]; }

    private const string c_member_name__m_records = "fendevio.lib.structure.exceptions.t_format_exception.m_records";
    /// <summary>
    /// It holds the record passed to the constructor, or is empty when that record was null.
    /// </summary>
    private List<IErrorRecord> m_records;
} // class t_format_exception
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure.exceptions
