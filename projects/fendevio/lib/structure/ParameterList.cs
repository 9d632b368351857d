using System;
using System.Collections.Generic;
using System.Text;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// An ordered list of name=value parameters, as in an OLE DB connection string:
/// "name1=value1;name2=value2". Names are compared without regard to case and may be defined
/// once. In the text:
///  - white space around names and values is ignored, and empty elements (";;") are skipped;
///  - a name or a value may be enclosed in double or single quotes; the enclosing quote is
///    written twice inside it;
///  - "==" in an unquoted name stands for "=".
public sealed class ParameterList
{
    private const ste_err_src_id c_ErrSourceID = ste_err_src_id.ParameterList;

    private readonly List<ParameterListItem> m_items = new List<ParameterListItem>();

    public ParameterList()
    {
    }

    public ParameterList( string text )
    {
        if ( text != null )
            Helper__Parse( text );
    }

    public int Size() { return m_items.Count; }

    public bool Empty() { return m_items.Count == 0; }

    public ParameterListItem this[int index] { get { return m_items[index]; } }

    /// <summary>
    /// null when there is no parameter with the name.
    /// </summary>
    public ParameterListItem this[string name]
    {
        get
        {
            int i = Helper__Find( name );
            return i < 0 ? null : m_items[i];
        }
    }

    /// <summary>
    /// Appends a parameter. An empty name, or a name already in the list, is an error.
    /// </summary>
    public ParameterListItem AddNew( string name, string value )
    {
        if ( string.IsNullOrEmpty( name ) )
        {
            throw_sys_error.invalid_argument( new t_structure_error_record( HResultCode.E_INVALIDARG, c_ErrSourceID, ste_err_msg_id.parameter_list__empty_parameter_name_0 ), "name" );
        }

        if ( Helper__Find( name ) >= 0 )
        {
            t_structure_error_record err_rec = new t_structure_error_record( HResultCode.E_INVALIDARG, c_ErrSourceID, ste_err_msg_id.parameter_list__parameter_already_defined_1 );
            err_rec.push( name );
            throw_sys_error.invalid_argument( err_rec, "name" );
        }

        ParameterListItem item = new ParameterListItem( name, value );
        m_items.Add( item );
        return item;
    }

    public void Erase( int index )
    {
        m_items.RemoveAt( index );
    }

    /// <summary>
    /// The list as text, the elements separated by ";".
    /// </summary>
    public string CreateText()
    {
        StringBuilder sb = new StringBuilder();
        CreateText( sb );
        return sb.ToString();
    }

    public void CreateText( StringBuilder sb )
    {
        for ( int i = 0, n = m_items.Count; i != n; ++i )
        {
            if ( i != 0 )
                sb.Append( ';' );

            CreateTextElement( sb, m_items[i].Name, m_items[i].Value );
        }
    }

    /// <summary>
    /// Appends one "name=value" element, quoting the name or the value where the text needs it.
    /// </summary>
    public static void CreateTextElement( StringBuilder sb, string name, string value )
    {
        name = name ?? string.Empty;
        value = value ?? string.Empty;

        if ( Helper__NeedQuotes( name ) )
            Helper__AppendQuoted( sb, name );
        else
            sb.Append( name.Replace( "=", "==" ) );

        sb.Append( '=' );

        if ( Helper__NeedQuotes( value ) )
            Helper__AppendQuoted( sb, value );
        else
            sb.Append( value );
    }

    // -------------------------------------------------------------------------
    private int Helper__Find( string name )
    {
        for ( int i = 0, n = m_items.Count; i != n; ++i )
        {
            if ( string.Equals( m_items[i].Name, name, StringComparison.OrdinalIgnoreCase ) )
                return i;
        }
        return -1;
    }

    private static bool Helper__NeedQuotes( string s )
    {
        if ( s.Length == 0 )
            return false;

        if ( char.IsWhiteSpace( s[0] ) || char.IsWhiteSpace( s[s.Length - 1] ) )
            return true;

        if ( s[0] == '"' || s[0] == '\'' )
            return true;

        return s.IndexOf( ';' ) >= 0;
    }

    /// <summary>
    /// Double quotes unless the text holds some and no single quotes.
    /// </summary>
    private static void Helper__AppendQuoted( StringBuilder sb, string s )
    {
        char q = (s.IndexOf( '"' ) >= 0 && s.IndexOf( '\'' ) < 0) ? '\'' : '"';

        sb.Append( q );
        sb.Append( s.Replace( q.ToString(), new string( q, 2 ) ) );
        sb.Append( q );
    }

    private void Helper__Parse( string text )
    {
        int n = text.Length;
        int i = 0;

        for (;;)
        {
            // separators and white space before the element
            while ( i < n && (text[i] == ';' || char.IsWhiteSpace( text[i] )) )
                ++i;

            if ( i == n )
                break;

            // name
            string name;

            if ( text[i] == '"' || text[i] == '\'' )
            {
                int start = i;
                name = Helper__ReadQuoted( text, ref i );

                if ( name.Length == 0 )
                    Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format__empty_quoted_name_1, start );

                while ( i < n && char.IsWhiteSpace( text[i] ) )
                    ++i;

                if ( i == n || text[i] != '=' )
                    Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format_1, i );

                ++i;
            }
            else
            {
                int start = i;
                StringBuilder sb = new StringBuilder();

                for (;;)
                {
                    if ( i == n || text[i] == ';' )
                        Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format_1, i );

                    if ( text[i] == '=' )
                    {
                        if ( i + 1 < n && text[i + 1] == '=' )
                        {
                            sb.Append( '=' );
                            i += 2;
                            continue;
                        }
                        ++i;
                        break;
                    }

                    sb.Append( text[i] );
                    ++i;
                }

                name = sb.ToString().Trim();

                if ( name.Length == 0 )
                    Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format__empty_name_1, start );
            }

            // value
            while ( i < n && char.IsWhiteSpace( text[i] ) )
                ++i;

            string value;

            if ( i < n && (text[i] == '"' || text[i] == '\'') )
            {
                value = Helper__ReadQuoted( text, ref i );

                while ( i < n && char.IsWhiteSpace( text[i] ) )
                    ++i;

                if ( i < n && text[i] != ';' )
                    Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format_1, i );
            }
            else
            {
                int start = i;
                while ( i < n && text[i] != ';' )
                    ++i;

                value = text.Substring( start, i - start ).Trim();
            }

            AddNew( name, value );
        }
    }

    /// <summary>
    /// Reads the quoted text starting at pos (at the opening quote) and leaves pos after the
    /// closing quote.
    /// </summary>
    private static string Helper__ReadQuoted( string text, ref int pos )
    {
        int start = pos;
        char q = text[pos];
        StringBuilder sb = new StringBuilder();

        ++pos;
        for (;;)
        {
            if ( pos == text.Length )
                Helper__ThrowError( ste_err_msg_id.parameter_list__bad_format__bad_quoted_str_1, start );

            char c = text[pos];
            ++pos;

            if ( c != q )
            {
                sb.Append( c );
                continue;
            }

            if ( pos < text.Length && text[pos] == q )
            {
                sb.Append( q );
                ++pos;
                continue;
            }

            break;
        }

        return sb.ToString();
    }

    /// <summary>
    /// The message shows the position in the text, counted from 1.
    /// </summary>
    private static void Helper__ThrowError( ste_err_msg_id msg_id, int pos )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.E_INVALIDARG, c_ErrSourceID, msg_id );
        err_rec.push( pos + 1 );
        throw_sys_error.invalid_argument( err_rec, "text" );
    }
} // class ParameterList
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
