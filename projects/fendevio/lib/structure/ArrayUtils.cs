using System;
using System.Collections.Generic;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// List and array helpers.
public static class ArrayUtils
{
    /// <summary>
    /// True for null or for no elements.
    /// </summary>
    public static bool Empty<T>( ICollection<T> items ) { return items == null || items.Count == 0; }

    public static T Back<T>( IList<T> items ) { return items[items.Count - 1]; }

    public static void PopBack<T>( List<T> items ) { items.RemoveAt( items.Count - 1 ); }

    /// <summary>
    /// True when the inclusive range lower..upper holds no index.
    /// </summary>
    public static bool EmptyRange( int lower, int upper ) { return upper < lower; }

    /// <summary>
    /// Number of indexes in the inclusive range lower..upper (0 when empty).
    /// </summary>
    public static uint CalcLength( int lower, int upper )
    {
        if ( upper < lower )
            return 0;

        return (uint)(upper - (long)lower + 1);
    }

    /// <summary>
    /// A new array with the rank and bounds of source and elements of element_type (all default).
    /// </summary>
    public static Array CloneArrayStructure( Array source, Type element_type )
    {
        int rank = source.Rank;
        int[] lengths = new int[rank];
        int[] lower_bounds = new int[rank];

        for ( int i = 0; i != rank; ++i )
        {
            lengths[i] = source.GetLength( i );
            lower_bounds[i] = source.GetLowerBound( i );
        }

        return Array.CreateInstance( element_type, lengths, lower_bounds );
    }
} // class ArrayUtils
////////////////////////////////////////////////////////////////////////////////
/// Text of date and time values in messages.
public static class DateTimeUtils
{
    /// <summary>
    /// The general long form "[-]d:hh:mm:ss.fffffff" of the invariant culture.
    /// </summary>
    public static string SystemTimeSpanToString_G( TimeSpan value )
    {
        return value.ToString( "G", System.Globalization.CultureInfo.InvariantCulture );
    }
} // class DateTimeUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
