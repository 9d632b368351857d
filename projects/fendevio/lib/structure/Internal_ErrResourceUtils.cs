/*
 * Builds localized source names and error messages for this namespace from two embedded string
 * resources, each read through its own MsgResourceBuilder keyed by an enum id. Every message
 * argument passes through Helper__MsgParamPusher, which turns it into text; a source-id argument
 * is rendered through the source-name resource. Both builders are static readonly fields, created
 * when the class is initialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using fendevio.lib.com;
using fendevio.lib.resources;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Source names and message templates of this namespace, read from the embedded resources
/// resource_file_id.structure__error_sources and structure__error_messages.
internal static class Internal_ErrResourceUtils
{
    public static string GetSourceName( CultureInfo culture_info, ste_err_src_id src_id )
    {
        // Source names take no arguments; a missing entry falls back to the id's name.
        return sm_Src.BuildMessage( culture_info, src_id, null );
    }

    public static string BuildMessage( CultureInfo culture_info, ste_err_msg_id msg_id, IList<object> args )
    {
        return sm_Msg.BuildMessage( culture_info, msg_id, args );
    }

    public static string FormatMessage( CultureInfo culture_info, ste_err_msg_id msg_id, params object[] args )
    {
        // The params array is handed over as the IList of arguments.
        return sm_Msg.BuildMessage( culture_info, msg_id, args );
    }

    /// <summary>
    /// null becomes "#NULL", a source id its localized name, an HRESULT its readable name and a
    /// type its full name; anything else goes through PushObject.
    /// </summary>
    private static void Helper__MsgParamPusher( StringFormatter fmsg, CultureInfo ci, object param )
    {
        if ( param == null )
        {
            fmsg.Push( "#NULL" );
            return;
        }

        Type param_type = param.GetType();

        if ( param_type.Equals( typeof( ste_err_src_id ) ) )
        {
            // With no arguments this yields the localized name of the source id.
            fmsg.Push( sm_Src.FormatMessage( ci, (ste_err_src_id)param ) );
            return;
        }

        if ( param_type.Equals( TypeCache.TypeOf__ComLib_HResultCode ) )
        {
            fmsg.Push( HResultUtils.ToHumanName( (HResultCode)param ) );
            return;
        }

        // IsAssignableFrom rather than Equals, because a Type object's own runtime type is a class
        // derived from System.Type.
        if ( TypeCache.TypeOf__System_Type.IsAssignableFrom( param_type ) )
        {
            fmsg.Push( ((Type)param).FullName );
            return;
        }

        fmsg.PushObject( param );
    }

    /// <summary>
    /// Both builders share the same pusher.
    /// </summary>
    private static readonly MsgResourceBuilder<ste_err_src_id> sm_Src = new MsgResourceBuilder<ste_err_src_id>( Assembly.GetExecutingAssembly(), resource_file_id.structure__error_sources, Helper__MsgParamPusher );
    private static readonly MsgResourceBuilder<ste_err_msg_id> sm_Msg = new MsgResourceBuilder<ste_err_msg_id>( Assembly.GetExecutingAssembly(), resource_file_id.structure__error_messages, Helper__MsgParamPusher );
} // class Internal_ErrResourceUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
