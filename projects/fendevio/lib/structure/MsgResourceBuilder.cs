using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Reads the strings of one embedded resource; the key of a string is the name of its id.
public sealed class StrResourceLoader<TID> where TID : struct
{
    public StrResourceLoader( Assembly assembly, string res_name )
    {
        m_res_name = res_name;
        m_resource_manager = new ResourceManager( res_name, assembly );
    }

    public string ResourceName { get { return m_res_name; } }

    /// <summary>
    /// null when the resource or the string is missing.
    /// </summary>
    public string GetString( CultureInfo culture_info, TID id )
    {
        try
        {
            return m_resource_manager.GetString( id.ToString(), culture_info );
        }
        catch ( MissingManifestResourceException )
        {
            return null;
        }
    }

    private readonly string m_res_name;
    private readonly ResourceManager m_resource_manager;
} // class StrResourceLoader
////////////////////////////////////////////////////////////////////////////////
/// Builds messages from the templates of one embedded resource (see StringFormatter). The
/// pusher turns each argument into text. A missing template gives the id's name followed by the
/// arguments.
public sealed class MsgResourceBuilder<TID> where TID : struct
{
    public MsgResourceBuilder( Assembly assembly,
                               string res_name,
                               Action<StringFormatter, CultureInfo, object> pusher )
    {
        m_loader = new StrResourceLoader<TID>( assembly, res_name );
        m_pusher = pusher;
    }

    public string BuildMessage( CultureInfo culture_info, TID id, IList<object> args )
    {
        CultureInfo ci = culture_info ?? CultureInfo.CurrentUICulture;

        string template = m_loader.GetString( ci, id );

        if ( template == null )
        {
            template = id.ToString();

            for ( int i = 0, n = (args == null ? 0 : args.Count); i != n; ++i )
                template += (i == 0 ? ": %" : ", %") + (i + 1).ToString( CultureInfo.InvariantCulture );
        }

        StringFormatter fmsg = new StringFormatter( template, ci );

        if ( args != null )
        {
            for ( int i = 0, n = args.Count; i != n; ++i )
            {
                if ( m_pusher != null )
                    m_pusher( fmsg, ci, args[i] );
                else
                    fmsg.PushObject( args[i] );
            }
        }

        return fmsg.ToString();
    }

    public string FormatMessage( CultureInfo culture_info, TID id, params object[] args )
    {
        return BuildMessage( culture_info, id, args );
    }

    public StrResourceLoader<TID> GetLoader()
    {
        return m_loader;
    }

    private readonly StrResourceLoader<TID> m_loader;
    private readonly Action<StringFormatter, CultureInfo, object> m_pusher;
} // class MsgResourceBuilder
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
