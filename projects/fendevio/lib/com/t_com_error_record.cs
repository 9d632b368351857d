/*
 * Builds a COM error record from an HRESULT, a source id, a message id and an optional list of
 * format arguments appended through chained push calls. The IErrorRecord methods turn a
 * caller-given culture id into a CultureInfo, then use Internal_ErrResourceUtils to look up the
 * source name and to build the description from the message id and arguments. GetMessage adds a
 * second part that formats the HRESULT itself. For serialization, GetObjectData writes the four
 * fields under fixed key names, and the private constructor reads them back under the same names.
 */
#region Using Directives
using System ;
using System.Collections.Generic ;
using System.Globalization ;
using System.Text ;

using fendevio.lib.oledb ;

using fendevio.lib.structure ;
#endregion

namespace fendevio.lib.com
{
  /// <summary>
  /// Because the class implements ISerializable, serialization goes through GetObjectData and the
  /// private (SerializationInfo, StreamingContext) constructor rather than through the fields
  /// directly.
  /// </summary>
  [Serializable()]
  internal sealed class t_com_error_record : IErrorRecord, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// The source id is fixed to com_err_src_id.common, and m_args stays null until the first push.
    /// </summary>
    public t_com_error_record( HResultCode com_error, com_err_msg_id msg_id)
    {

      m_com_error = com_error ;
      m_src_id = com_err_src_id.common ;
      m_msg_id = msg_id ;
    }

    public t_com_error_record( HResultCode com_error, com_err_src_id src_id, com_err_msg_id msg_id)
    {

      m_com_error = com_error ;
      m_src_id = src_id ;
      m_msg_id = msg_id ;
    }

    /// <summary>
    /// The formatter calls this deserialization constructor; it reads the same four keys, in the
    /// same order, that GetObjectData writes.
    /// </summary>
    private t_com_error_record( System.Runtime.Serialization.SerializationInfo si
                              , System.Runtime.Serialization.StreamingContext sc
                              )
    {
      // A null info is reported through throw_sys_error, naming this class, "constructor" and
      // "si", before any field is read.
      if( si == null)
      {
        throw_sys_error.argument_is_null( com_err_src_id.t_com_error_record, "constructor", "si") ;
      }

      SerializationUtils.ReadValue( si, c_prop_name__m_com_error, out m_com_error) ;
      SerializationUtils.ReadValue( si, c_prop_name__m_src_id, out m_src_id) ;
      SerializationUtils.ReadValue( si, c_prop_name__m_msg_id, out m_msg_id) ;
      // GetObjectData writes m_args as it stands, which is null when nothing was pushed.
      SerializationUtils.ReadValue( si, c_prop_name__m_args, out m_args) ;
    }

    // t_com_error_record Interface

    // -- -------------------------------------------------------------------- --
    public t_com_error_record push( byte value)
    {
      // Each push overload boxes its value and forwards it to push_object, returning this so calls
      // chain; new t_com_error_record(hr, id).push(42).push("x") leaves the arguments [42, "x"].
      return push_object( value) ;
    }

    public t_com_error_record push( ushort value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( uint value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( ulong value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( UIntPtr value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( sbyte value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( short value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( int value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( long value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( IntPtr value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( float value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( double value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( bool value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( string value)
    {
      return push_object( value) ;
    }

    // -- -------------------------------------------------------------------- --
    public t_com_error_record push( com_err_src_id value)
    {
      // The library enums and framework types are boxed with their own type, not converted to an
      // integer first.
      return push_object( value) ;
    }

    public t_com_error_record push( Guid value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( TimeSpan value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( Type value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( HResultCode value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( fendevio.lib.ole_auto.VarTypeCode value)
    {
      return push_object( value) ;
    }

    public t_com_error_record push( fendevio.lib.oledb.DBKINDENUM value)
    {
      return push_object( value) ;
    }

    /// <summary>
    /// The list is created on the first push. Values keep their push order, and nulls and
    /// duplicates are stored as given.
    /// </summary>
    public t_com_error_record push_object( object value)
    {
      if( m_args == null)
      {
        m_args = new List<object>() ;
      }
      m_args.Add( value) ;
      return this ;
    }

    // IErrorRecord Interface

    // -- -------------------------------------------------------------------- --
    public string GetSystemID()
    {
      // Every record from this class reports the COM system id and the unknown subsystem id.
      return err_system_id.err_system_id__com ;
    }

    // -- -------------------------------------------------------------------- --
    public string GetSubSystemID()
    {
      return err_subsystem_id.err_subsystem_id__unk ;
    }

    // -- -------------------------------------------------------------------- --
    int IErrorRecord.GetErrorCode()
    {
      // The explicit interface version exposes the code as an int; the public overload below keeps
      // the HResultCode type.
      return (int)m_com_error ;
    }

    // -- -------------------------------------------------------------------- --
    public HResultCode GetErrorCode()
    {
      return m_com_error ;
    }

    // -- -------------------------------------------------------------------- --
    public string GetSource( object culture_id)
    {
      // The culture id is resolved first, then the source name for m_src_id is looked up in that
      // culture.
      return Internal_ErrResourceUtils.GetSourceName( fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id), m_src_id) ;
    }

    // -- -------------------------------------------------------------------- --
    public string GetDescription( object culture_id)
    {
      // m_args is passed as it stands, which may be null when no argument was pushed.
      return Internal_ErrResourceUtils.BuildMessage( fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id), m_msg_id, m_args) ;
    }

    // -- -------------------------------------------------------------------- --
    public string GetMessage( object culture_id)
    {
      // The culture is resolved once, so the description and the HRESULT line are built for the
      // same CultureInfo.
      CultureInfo ci           = fendevio.lib.structure.ErrorUtils.GetCultureInfoFromID( culture_id) ;
      StringBuilder the_result = new StringBuilder( GetDescription( ci)) ;

      // StringUtils.TotalTrimr is applied to the builder before the two newlines, which separate
      // the description from the com_code_error_1 line showing m_com_error.
      StringUtils.TotalTrimr( the_result) ;
      the_result.Append( Environment.NewLine) ;
      the_result.Append( Environment.NewLine) ;
      the_result.Append( Internal_ErrResourceUtils.FormatMessage( ci, com_err_msg_id.com_code_error_1, m_com_error)) ;

      return the_result.ToString() ;
    }

    // -- -------------------------------------------------------------------- --
    public string GetHelpFile( object culture_id)
    {
      // No help file or help context is provided, for any culture.
      return null ;
    }

    // -- -------------------------------------------------------------------- --
    public int? GetHelpContextID( object culture_id)
    {
      return null ;
    }

    // ISerializable Interface

    // -- -------------------------------------------------------------------- --
    public void GetObjectData( System.Runtime.Serialization.SerializationInfo si
                             , System.Runtime.Serialization.StreamingContext sc
                             )
    {
      // Same null check as the deserialization constructor, reported with "GetObjectData" as the
      // method name.
      if( si == null)
      {
        throw_sys_error.argument_is_null( com_err_src_id.t_com_error_record, "GetObjectData", "si") ;
      }

      // The keys and value types written here must match the reads in the private constructor, or
      // a written record cannot be read back.
      SerializationUtils.WriteValue( si, c_prop_name__m_com_error, m_com_error) ;
      SerializationUtils.WriteValue( si, c_prop_name__m_src_id, m_src_id) ;
      SerializationUtils.WriteValue( si, c_prop_name__m_msg_id, m_msg_id) ;
      SerializationUtils.WriteValue( si, c_prop_name__m_args, m_args) ;
    }

    // implementation

    // -- ---------------------------------------- constants

    private const string c_prop_name__m_com_error = "fendevio.lib.com.t_com_error_record.m_com_error" ;
    /// <summary>
    /// These key strings are stored in the serialized data, so changing one makes records written
    /// under the old key unreadable.
    /// </summary>
    private const string c_prop_name__m_src_id = "fendevio.lib.com.t_com_error_record.m_src_id" ;
    private const string c_prop_name__m_msg_id = "fendevio.lib.com.t_com_error_record.m_msg_id" ;
    private const string c_prop_name__m_args = "fendevio.lib.com.t_com_error_record.m_args" ;

    // -- -------------------------------------------------------------------- --
    private readonly HResultCode m_com_error ;
    private readonly com_err_src_id m_src_id ;
    private readonly com_err_msg_id m_msg_id ;
    /// <summary>
    /// m_args is not readonly because push_object creates it on the first push.
    /// </summary>
    private List<object> m_args ;
  } ;
}
