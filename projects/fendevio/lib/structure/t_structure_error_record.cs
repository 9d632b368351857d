/*
 * Holds one error of the structure namespace and turns it into text only when asked. The source
 * name and description come from Internal_ErrResourceUtils, in the culture resolved from the id
 * passed to each call, and the pushed arguments fill the message. A caller creates a record,
 * pushes its arguments and hands it to a throw helper, as Version does before
 * throw_sys_error.format. The code, source id and message id are fixed at construction, while the
 * argument list grows with each push. All four fields are written and read by ISerializable under
 * fixed keys. No help file or help context is ever offered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Error record of this namespace: an HRESULT, a source id, a message id and the message
/// arguments in push order. The texts come from the structure resources.
[Serializable]
internal sealed class t_structure_error_record : IErrorRecord, System.Runtime.Serialization.ISerializable
{
    /// <summary>
    /// The code defaults to E_FAIL.
    /// </summary>
    public t_structure_error_record( ste_err_src_id src_id, ste_err_msg_id msg_id )
        : this( HResultCode.E_FAIL, src_id, msg_id )
    {
    }

    public t_structure_error_record( HResultCode err_code, ste_err_src_id src_id, ste_err_msg_id msg_id )
    {
        m_err_code = err_code;
        m_src_id = src_id;
        m_msg_id = msg_id;
    }

    /// <summary>
    /// m_args comes back as whatever was written, which is null for a record that never had a push.
    /// </summary>
    private t_structure_error_record( System.Runtime.Serialization.SerializationInfo si,
                                      System.Runtime.Serialization.StreamingContext sc )
    {
        SerializationUtils.ReadValue( si, c_prop_name__m_err_code, out m_err_code );
        SerializationUtils.ReadValue( si, c_prop_name__m_src_id, out m_src_id );
        SerializationUtils.ReadValue( si, c_prop_name__m_msg_id, out m_msg_id );
        SerializationUtils.ReadValue( si, c_prop_name__m_args, out m_args );
    }

    // push -------------------------------------------------------------------
    public t_structure_error_record push( string value ) { return push_object( value ); }
    public t_structure_error_record push( int value ) { return push_object( value ); }
    public t_structure_error_record push( uint value ) { return push_object( value ); }
    public t_structure_error_record push( long value ) { return push_object( value ); }
    public t_structure_error_record push( ulong value ) { return push_object( value ); }
    public t_structure_error_record push( Type value ) { return push_object( value ); }
    public t_structure_error_record push( ste_err_src_id value ) { return push_object( value ); }

    /// <summary>
    /// The list is created on the first push, so a record without arguments keeps m_args null. Null
    /// values are accepted and stored as arguments. Returning this lets calls chain, as in
    /// rec.push(a).push(b).
    /// </summary>
    public t_structure_error_record push_object( object value )
    {
        if ( m_args == null )
            m_args = new List<object>();

        m_args.Add( value );
        return this;
    }

    // IErrorRecord -----------------------------------------------------------
    public string GetSystemID() { return err_system_id.err_system_id__structure; }

    public string GetSubSystemID() { return err_subsystem_id.err_subsystem_id__unk; }

    /// <summary>
    /// The cast keeps the bit pattern, so failure codes such as E_FAIL come out negative. That sign
    /// is what the exception constructors test before copying the code into HResult.
    /// </summary>
    public int GetErrorCode() { return (int)m_err_code; }

    public string GetSource( object culture_id )
    {
        // The culture id is resolved again on each call, so the same record can be rendered in
        // different cultures.
        return Internal_ErrResourceUtils.GetSourceName( ErrorUtils.GetCultureInfoFromID( culture_id ), m_src_id );
    }

    public string GetDescription( object culture_id )
    {
        return Internal_ErrResourceUtils.BuildMessage( ErrorUtils.GetCultureInfoFromID( culture_id ), m_msg_id, m_args );
    }

    /// <summary>
    /// The description, an empty line, then the line with the code.
    /// </summary>
    public string GetMessage( object culture_id )
    {
        // The resolved CultureInfo is passed on to GetDescription as its culture id, and the same
        // culture is used for the code line.
        CultureInfo ci = ErrorUtils.GetCultureInfoFromID( culture_id );
        StringBuilder the_result = new StringBuilder( GetDescription( ci ) );

        StringUtils.TotalTrimr( the_result );
        the_result.Append( Environment.NewLine );
        the_result.Append( Environment.NewLine );
        // The code line is built from the common_err__code_1 message with m_err_code as its single
        // argument.
        the_result.Append( Internal_ErrResourceUtils.FormatMessage( ci, ste_err_msg_id.common_err__code_1, m_err_code ) );

        return the_result.ToString();
    }

    public string GetHelpFile( object culture_id ) { return null; }

    public int? GetHelpContextID( object culture_id ) { return null; }

    // ISerializable ----------------------------------------------------------
    public void GetObjectData( System.Runtime.Serialization.SerializationInfo si,
                               System.Runtime.Serialization.StreamingContext sc )
    {
        // These keys must match the ones read in the private constructor, or the fields cannot be
        // restored.
        SerializationUtils.WriteValue( si, c_prop_name__m_err_code, m_err_code );
        SerializationUtils.WriteValue( si, c_prop_name__m_src_id, m_src_id );
        SerializationUtils.WriteValue( si, c_prop_name__m_msg_id, m_msg_id );
        SerializationUtils.WriteValue( si, c_prop_name__m_args, m_args );
    }

    private const string c_prop_name__m_err_code = "fendevio.lib.structure.t_structure_error_record.m_err_code";
    private const string c_prop_name__m_src_id = "fendevio.lib.structure.t_structure_error_record.m_src_id";
    private const string c_prop_name__m_msg_id = "fendevio.lib.structure.t_structure_error_record.m_msg_id";
    private const string c_prop_name__m_args = "fendevio.lib.structure.t_structure_error_record.m_args";

    private readonly HResultCode m_err_code;
    private readonly ste_err_src_id m_src_id;
    private readonly ste_err_msg_id m_msg_id;
    /// <summary>
    /// It is not readonly because push_object creates it lazily, and it stays null until the first
    /// push.
    /// </summary>
    private List<object> m_args;
} // class t_structure_error_record
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
