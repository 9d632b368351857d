using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

using fendevio.lib.com;
using fendevio.lib.structure;

namespace fendevio.lib.win32
{
  /// <summary>
  /// Error record of a failed Win32 call: the system error code, a source id, a message id and
  /// the message arguments in push order. GetErrorCode gives the Win32 code.
  /// </summary>
  [Serializable]
  internal sealed class t_win32_error_record : IErrorRecord, ISerializable
  {
    /// <summary>
    /// m_args stays null until push_object is first called.
    /// </summary>
    public t_win32_error_record( SystemErrorCode err_code, win32_err_src_id src_id, win32_err_msg_id msg_id ) {
      m_err_code = err_code;
      m_src_id = src_id;
      m_msg_id = msg_id;
    }

    /// <summary>
    /// Keys must match those written in GetObjectData; m_args is null when the record was saved
    /// without arguments.
    /// </summary>
    private t_win32_error_record( SerializationInfo si, StreamingContext sc ) {
      SerializationUtils.ReadValue( si, c_prop_name__m_err_code, out m_err_code );
      SerializationUtils.ReadValue( si, c_prop_name__m_src_id, out m_src_id );
      SerializationUtils.ReadValue( si, c_prop_name__m_msg_id, out m_msg_id );
      SerializationUtils.ReadValue( si, c_prop_name__m_args, out m_args );
    }

    public t_win32_error_record push_object( object value ) {
      if ( m_args == null )
        m_args = new List<object>();
      m_args.Add( value );
      return this;
    }

    public SystemErrorCode ErrorCode { get { return m_err_code; } }

    // IErrorRecord
    public string GetSystemID() { return err_system_id.err_system_id__win32; }

    public string GetSubSystemID() { return err_subsystem_id.err_subsystem_id__unk; }

    /// <summary>
    /// unchecked keeps the low 32 bits as they are, so a code above int.MaxValue becomes negative
    /// instead of throwing in a checked build.
    /// </summary>
    public int GetErrorCode() { return unchecked((int)m_err_code); }

    public string GetSource( object culture_id ) {
      return Internal_ErrResourceUtils.GetSourceName( fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id ), m_src_id );
    }

    public string GetDescription( object culture_id ) {
      return Internal_ErrResourceUtils.BuildMessage( fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id ), m_msg_id, m_args );
    }

    /// <summary>
    /// The description, an empty line, then the line with the system error code.
    /// </summary>
    public string GetMessage( object culture_id ) {
      CultureInfo ci = fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id );
      StringBuilder the_result = new StringBuilder( GetDescription( ci ) );

      // Trimmed so that one empty line always separates the description from the code line.
      StringUtils.TotalTrimr( the_result );
      the_result.Append( Environment.NewLine );
      the_result.Append( Environment.NewLine );
      the_result.Append( Internal_ErrResourceUtils.FormatMessage( ci, win32_err_msg_id.win32_code_error_1, m_err_code ) );

      return the_result.ToString();
    }

    public string GetHelpFile( object culture_id ) { return null; }

    public int? GetHelpContextID( object culture_id ) { return null; }

    // ISerializable
    public void GetObjectData( SerializationInfo si, StreamingContext sc ) {
      SerializationUtils.WriteValue( si, c_prop_name__m_err_code, m_err_code );
      SerializationUtils.WriteValue( si, c_prop_name__m_src_id, m_src_id );
      SerializationUtils.WriteValue( si, c_prop_name__m_msg_id, m_msg_id );
      SerializationUtils.WriteValue( si, c_prop_name__m_args, m_args );
    }

    /// <summary>
    /// Serialization keys; changing them breaks reading records that were serialized earlier.
    /// </summary>
    private const string c_prop_name__m_err_code = "fendevio.lib.win32.t_win32_error_record.m_err_code";
    private const string c_prop_name__m_src_id = "fendevio.lib.win32.t_win32_error_record.m_src_id";
    private const string c_prop_name__m_msg_id = "fendevio.lib.win32.t_win32_error_record.m_msg_id";
    private const string c_prop_name__m_args = "fendevio.lib.win32.t_win32_error_record.m_args";

    private readonly SystemErrorCode m_err_code;
    private readonly win32_err_src_id m_src_id;
    private readonly win32_err_msg_id m_msg_id;
    private List<object> m_args;
  } // class t_win32_error_record

  /// <summary>
  /// Exception for a failed Win32 call. It holds one error record; its HResult is the
  /// FACILITY_WIN32 HRESULT of the system error code.
  /// </summary>
  [Serializable]
  public sealed class t_win32_error : Exception, IErrorRecords {
    /// <summary>
    /// Uses the common source id.
    /// </summary>
    internal t_win32_error( SystemErrorCode err_code, win32_err_msg_id msg_id )
      : this( err_code, win32_err_src_id.common, msg_id ) {
    }

    internal t_win32_error( SystemErrorCode err_code, win32_err_src_id src_id, win32_err_msg_id msg_id )
      : base( string.Empty ) {
      // Computed once from the Win32 code, e.g. 5 gives 0x80070005. Later pushes leave it
      // unchanged.
      HResult = (int)HResultUtils.HRESULT_FROM_WIN32( unchecked((int)err_code) );
      m_record = new t_win32_error_record( err_code, src_id, msg_id );
    }

    private t_win32_error( SerializationInfo si, StreamingContext sc )
      : base( si, sc ) {
      // The base constructor has already restored HResult and the other Exception fields.
      SerializationUtils.ReadValue( si, c_member_name__m_record, out m_record );
    }

    public override void GetObjectData( SerializationInfo si, StreamingContext sc ) {
      // The base goes first so that the Exception state, including HResult, is stored next to the
      // record.
      base.GetObjectData( si, sc );
      SerializationUtils.WriteValue( si, c_member_name__m_record, m_record );
    }

    /// <summary>
    /// The push methods add to the single record in place. Push everything before raise, since
    /// Message reads the record at the time it is asked.
    /// </summary>
    internal t_win32_error push( string value ) { m_record.push_object( value ); return this; }
    internal t_win32_error push( int value ) { m_record.push_object( value ); return this; }
    internal t_win32_error push( UIntPtr value ) { m_record.push_object( value ); return this; }
    internal t_win32_error push( SystemErrorCode value ) { m_record.push_object( value ); return this; }
    internal t_win32_error push_object( object value ) { m_record.push_object( value ); return this; }

    public void raise() {
      // Throws this same instance, so the stack trace starts at the raise call.
      throw this;
    }

    public SystemErrorCode ErrorCode { get { return m_record.ErrorCode; } }

    /// <summary>
    /// Built with a null culture id on every access.
    /// </summary>
    public override string Message { get { return m_record.GetMessage( null ); } }

    /// <summary>
    /// Always taken from the record's source id.
    /// </summary>
    public override string Source { get { return m_record.GetSource( null ); } }

    // IErrorRecords
    public int GetRecordCount() { return 1; }

    /// <summary>
    /// The only valid index is 0, because there is exactly one record.
    /// </summary>
    public IErrorRecord GetRecord( int index ) {
      if ( index != 0 )
        throw new ArgumentOutOfRangeException( "index" );
      return m_record;
    }

    private const string c_member_name__m_record = "fendevio.lib.win32.t_win32_error.m_record";
    private t_win32_error_record m_record;
  } // class t_win32_error

  /// <summary>
  /// Argument checks of this namespace; raised through structure.exceptions.throw_error with
  /// ERROR_INVALID_PARAMETER.
  /// </summary>
  internal static class throw_sys_error {
    public static void argument_is_null( win32_err_src_id src_id, string method_name, string arg_name ) {
      // Argument errors of this namespace report ERROR_INVALID_PARAMETER, not the code of any
      // failed call.
      t_win32_error_record err_rec = new t_win32_error_record( SystemErrorCode.ERROR_INVALID_PARAMETER, src_id, win32_err_msg_id.argument_is_null_2 );
      err_rec.push_object( method_name ).push_object( arg_name );
      fendevio.lib.structure.exceptions.throw_error.argument_is_null( err_rec, arg_name );
    }

    public static void argument_is_empty( win32_err_src_id src_id, string method_name, string arg_name ) {
      t_win32_error_record err_rec = new t_win32_error_record( SystemErrorCode.ERROR_INVALID_PARAMETER, src_id, win32_err_msg_id.argument_is_empty_2 );
      err_rec.push_object( method_name ).push_object( arg_name );
      // An empty argument has no exception kind of its own and is raised as an invalid argument.
      fendevio.lib.structure.exceptions.throw_error.invalid_argument( err_rec, arg_name );
    }
  } // class throw_sys_error
} // namespace fendevio.lib.win32
