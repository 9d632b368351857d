using System;
using System.Collections.Generic;

namespace fendevio.lib.structure
{
/////////////////////////////////////////////////////////////////////////////
// Tags of the four forms of ILess2 and IComparer2. They keep the four base interfaces apart
// even when T1 and T2 are the same type.
public sealed class tagLess2_Base_ID1<T1, T2> { private tagLess2_Base_ID1() {} }
public sealed class tagLess2_Base_ID2<T1, T2> { private tagLess2_Base_ID2() {} }
public sealed class tagLess2_Base_ID3<T1, T2> { private tagLess2_Base_ID3() {} }
public sealed class tagLess2_Base_ID4<T1, T2> { private tagLess2_Base_ID4() {} }

public sealed class tagComparer2_Base_ID1<T1, T2> { private tagComparer2_Base_ID1() {} }
public sealed class tagComparer2_Base_ID2<T1, T2> { private tagComparer2_Base_ID2() {} }
public sealed class tagComparer2_Base_ID3<T1, T2> { private tagComparer2_Base_ID3() {} }
public sealed class tagComparer2_Base_ID4<T1, T2> { private tagComparer2_Base_ID4() {} }
/////////////////////////////////////////////////////////////////////////////
/// "Less than" between items of type T1 and keys of type T2, in all four forms: (T1,T2),
/// (T2,T1), (T1,T1) and (T2,T2). Used to search lists of T1 sorted by key.
public interface ILess2<T1, T2>
    : ILess2_Base<T1, T2, tagLess2_Base_ID1<T1, T2>>
    , ILess2_Base<T2, T1, tagLess2_Base_ID2<T1, T2>>
    , ILess2_Base<T1, T1, tagLess2_Base_ID3<T1, T2>>
    , ILess2_Base<T2, T2, tagLess2_Base_ID4<T1, T2>>
{
} // interface ILess2
/////////////////////////////////////////////////////////////////////////////
/// Three-way comparison between items of type T1 and keys of type T2, in the same four forms.
/// It is also the IComparer of T1, so a list of T1 can be sorted with it.
public interface IComparer2<T1, T2>
    : IComparer2_Base<T1, T2, tagComparer2_Base_ID1<T1, T2>>
    , IComparer2_Base<T2, T1, tagComparer2_Base_ID2<T1, T2>>
    , IComparer2_Base<T1, T1, tagComparer2_Base_ID3<T1, T2>>
    , IComparer2_Base<T2, T2, tagComparer2_Base_ID4<T1, T2>>
    , IComparer<T1>
{
} // interface IComparer2
/////////////////////////////////////////////////////////////////////////////
/// Result of a search: whether the key was found and the position (of the key, or where it
/// would be inserted).
[Serializable]
public struct SearchResult<T>
{
    public bool result;
    public T position;

    public SearchResult( bool _result, T _position )
    {
        result = _result;
        position = _position;
    }
} // struct SearchResult
/////////////////////////////////////////////////////////////////////////////
/// Binary search in a list sorted by key: the position of the first item not less than the key
/// (as std::lower_bound), and whether that item equals the key.
public static class LowerSearch
{
    public static SearchResult<int> Exec<T1, T2>( IList<T1> items, T2 key, ILess2<T1, T2> less )
    {
        return Exec( items, items.Count, key, less );
    }

    /// <summary>
    /// Searches only the first count items.
    /// </summary>
    public static SearchResult<int> Exec<T1, T2>( IList<T1> items, int count, T2 key, ILess2<T1, T2> less )
    {
        ILess2_Base<T1, T2, tagLess2_Base_ID1<T1, T2>> item_less_key = less;
        ILess2_Base<T2, T1, tagLess2_Base_ID2<T1, T2>> key_less_item = less;

        int first = 0;
        int end = count;

        while ( count > 0 )
        {
            int step = count / 2;
            int middle = first + step;

            if ( item_less_key.is_less( items[middle], key ) )
            {
                first = middle + 1;
                count -= step + 1;
            }
            else
            {
                count = step;
            }
        }

        bool found = first != end && !key_less_item.is_less( key, items[first] );

        return new SearchResult<int>( found, first );
    }

    public static SearchResult<int> Exec<T1, T2>( IList<T1> items, T2 key, IComparer2<T1, T2> comparer )
    {
        return Exec( items, items.Count, key, comparer );
    }

    /// <summary>
    /// Searches only the first count items.
    /// </summary>
    public static SearchResult<int> Exec<T1, T2>( IList<T1> items, int count, T2 key, IComparer2<T1, T2> comparer )
    {
        IComparer2_Base<T1, T2, tagComparer2_Base_ID1<T1, T2>> cmp = comparer;

        int first = 0;
        int end = count;

        while ( count > 0 )
        {
            int step = count / 2;
            int middle = first + step;

            if ( cmp.Compare( items[middle], key ) < 0 )
            {
                first = middle + 1;
                count -= step + 1;
            }
            else
            {
                count = step;
            }
        }

        bool found = first != end && cmp.Compare( items[first], key ) == 0;

        return new SearchResult<int>( found, first );
    }
} // class LowerSearch
/////////////////////////////////////////////////////////////////////////////
/// Checks that a list is sorted (equal neighbours allowed).
public static class IsOrdered
{
    public static bool Exec<T>( IList<T> items, IComparer<T> comparer )
    {
        for ( int i = 1, n = items.Count; i < n; ++i )
        {
            if ( comparer.Compare( items[i - 1], items[i] ) > 0 )
                return false;
        }

        return true;
    }
} // class IsOrdered
/////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
