using System;
using System.Globalization;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// A version of up to four numbers, such as the "05.23.0000.36396" an OLE DB provider reports.
/// Missing parts count as 0; versions compare part by part.
public sealed class Version : IComparable<Version>
{
    private const ste_err_src_id c_ErrSourceID = ste_err_src_id.Version;

    private readonly int[] m_parts = new int[4];

    public Version( int major, int minor, int build, int revision )
    {
        m_parts[0] = major;
        m_parts[1] = minor;
        m_parts[2] = build;
        m_parts[3] = revision;
    }

    /// <summary>
    /// One to four non-negative numbers separated by dots; white space around the text is
    /// ignored. Any other text is an error.
    /// </summary>
    public Version( string text )
    {
        if ( text == null )
        {
            throw_sys_error.argument_is_null( c_ErrSourceID, "constructor", "text" );
        }

        string[] parts = text.Trim().Split( '.' );

        if ( parts.Length > m_parts.Length )
        {
            Helper__ThrowError__BadFormat( text );
        }

        for ( int i = 0; i != parts.Length; ++i )
        {
            int x;
            if ( !int.TryParse( parts[i].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out x ) )
            {
                Helper__ThrowError__BadFormat( text );
            }
            m_parts[i] = x;
        }
    }

    public int Major { get { return m_parts[0]; } }
    public int Minor { get { return m_parts[1]; } }
    public int Build { get { return m_parts[2]; } }
    public int Revision { get { return m_parts[3]; } }

    /// <summary>
    /// Negative, zero or positive as this version is lower than, equal to or higher than x; null
    /// is lower than any version.
    /// </summary>
    public int CompareTo( Version x )
    {
        if ( object.ReferenceEquals( x, null ) )
            return 1;

        for ( int i = 0; i != m_parts.Length; ++i )
        {
            int r = m_parts[i].CompareTo( x.m_parts[i] );
            if ( r != 0 )
                return r;
        }

        return 0;
    }

    public override string ToString()
    {
        return string.Join( ".", Array.ConvertAll( m_parts, p => p.ToString( CultureInfo.InvariantCulture ) ) );
    }

    private static void Helper__ThrowError__BadFormat( string text )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_FORMAT, c_ErrSourceID, ste_err_msg_id.str_ver__bad_format_1 );
        err_rec.push( text );
        throw_sys_error.format( err_rec );
    }
} // class Version
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
