using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Fills a message template with arguments. The template refers to the arguments by number,
/// %1 for the first pushed value, %2 for the second and so on; %% is a percent sign. A number
/// with no pushed value stays in the text as it is.
public sealed class StringFormatter
{
    public StringFormatter( string format, CultureInfo culture_info )
    {
        m_format = format ?? string.Empty;
        m_culture_info = culture_info ?? CultureInfo.CurrentUICulture;
    }

    public StringFormatter Push( string value )
    {
        m_args.Add( value ?? string.Empty );
        return this;
    }

    /// <summary>
    /// Formattable values are written in the formatter's culture.
    /// </summary>
    public StringFormatter PushObject( object value )
    {
        IFormattable f = value as IFormattable;

        if ( f != null )
            return Push( f.ToString( null, m_culture_info ) );

        return Push( value == null ? string.Empty : value.ToString() );
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder( m_format.Length + 16 );

        for ( int i = 0, n = m_format.Length; i < n; ++i )
        {
            char c = m_format[i];

            if ( c != '%' || i + 1 == n )
            {
                sb.Append( c );
                continue;
            }

            char next = m_format[i + 1];

            if ( next == '%' )
            {
                sb.Append( '%' );
                ++i;
                continue;
            }

            int j = i + 1;
            int num = 0;
            while ( j < n && j - i <= 3 && m_format[j] >= '0' && m_format[j] <= '9' )
            {
                num = num * 10 + (m_format[j] - '0');
                ++j;
            }

            if ( j == i + 1 || num < 1 || num > m_args.Count )
            {
                sb.Append( c );
                continue;
            }

            sb.Append( m_args[num - 1] );
            i = j - 1;
        }

        return sb.ToString();
    }

    private readonly string m_format;
    private readonly CultureInfo m_culture_info;
    private readonly List<string> m_args = new List<string>();
} // class StringFormatter
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
