using System;
using System.Text;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// String helpers that accept null.
public static class StringUtils
{
    public static string ValueOrEmpty( this string s ) { return s ?? string.Empty; }

    /// <summary>
    /// 0 for null.
    /// </summary>
    public static int Length( string s ) { return s == null ? 0 : s.Length; }

    public static char GetFront( string s ) { return s[0]; }

    public static char GetBack( string s ) { return s[s.Length - 1]; }

    public static void Clear( StringBuilder sb ) { sb.Length = 0; }

    /// <summary>
    /// Removes all trailing white space, line breaks included.
    /// </summary>
    public static void TotalTrimr( this StringBuilder sb )
    {
        int n = sb.Length;

        while ( n > 0 && char.IsWhiteSpace( sb[n - 1] ) )
            --n;

        sb.Length = n;
    }
} // class StringUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
