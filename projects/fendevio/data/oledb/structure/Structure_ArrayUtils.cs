/*
 * Array helpers: null-tolerant length and item reads, plus two CopyTo overloads that copy a List
 * into an array after checking the target, the index and the room left. Failures are reported
 * through ThrowSysError with the caller's source id, method name and target name. Both overloads
 * check in the same order: null target, index range, an early return for a null or empty source,
 * then capacity, then the copy. The Array overload also requires rank one and a zero lower bound,
 * and turns a failed element cast into an invalid-argument error.
 */
using System;

using System.Collections.Generic;

using fendevio.lib.structure;

namespace fendevio.data.oledb.structure
{
internal static class Structure_ArrayUtils
{

    /* — Array bölgesi basladı — */

    public static bool IsNullOrEmpty<T>(T[] x)
    {
        // A null array and a zero-length array are treated alike.
        if (x == null) { return true; }
        if (x.Length == 0) { return true; }
        return false;
    }

    /* — Array bölgesi bitti — */

    public static int Safe__GetLength<T>(T[] x)
    {
        if (x == null) { return 0; }
        return x.Length;
    }

    public static T Safe__GetItem<T>(T[] x, uint index)
    {
        if (x == null) { return (default(T)); }
        // The index is unsigned, so it can never be negative and one comparison bounds it; for
        // example, length 3 with index 3 falls through to default(T) instead of raising an error.
        if (index < (uint)x.Length) { return x[(int)index]; }
        return (default(T));
    }



    /// <summary>
    /// Copies the list into target starting at index; index may equal the length, but only when
    /// there is nothing to copy.
    /// </summary>
    public static void CopyTo<T>(List<T> source, T[] target, int index, ErrSourceID src_id, string method_name, string target_name)
    {
        if (target == null)
        {
            ThrowSysError.argument_is_null(src_id, method_name, target_name);
        }

        // GetUpperBound(0) is Length minus one, so it is -1 for an empty target and every later
        // bound check uses this inclusive value.
        int target_index__upper__inclusive = target.GetUpperBound(0);

        if (index < 0)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, NumericLimits.Int32__Zero, target_index__upper__inclusive);
        }

        // One past the end is allowed here so an empty source can be copied into a full array
        // without error.
        if (index > target_index__upper__inclusive && index != target_index__upper__inclusive + 1)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, NumericLimits.Int32__Zero, target_index__upper__inclusive);
        }

        // A null source counts as empty, but only after the index has been checked, so a bad index
        // is reported even when there is nothing to copy.
        if (source == null) { return; }

        int source__count = source.Count;

        if (source__count == NumericLimits.Int32__Zero) { return; }

        // With items to copy, an end index is accepted only for a zero-length target at zero; the
        // size check below then rejects it.
        if (index > target_index__upper__inclusive && index != NumericLimits.Int32__Zero)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, NumericLimits.Int32__Zero, target_index__upper__inclusive);
        }

        // Written as a subtraction to avoid overflow; the slots from index to the upper bound must
        // hold source__count items.
        if (target_index__upper__inclusive - index < source__count - 1)
        {
            ThrowSysError.invalid_arg(null, src_id, ErrMessageID.coll_err__invalid_arg__cant_copy__target_array_is_small_5
                , method_name
                , target_name
                , source__count
                , index
                , target_index__upper__inclusive);
        }

        // Index advances together with source_index. For example, a target of length 5 (upper
        // bound 4) with index 2 takes three items: 4 - 2 = 2 is not below 3 - 1, so slots 2, 3 and
        // 4 are written, while four items would fail the check above.
        for (int source_index = 0; source_index != source__count; ++source_index, ++index)
        {
            target[index] = source[source_index];
        }
    }

    /// <summary>
    /// Applies the same checks as the T[] overload, plus the rank and lower-bound tests, and writes
    /// through SetValue so the element type is checked at run time.
    /// </summary>
    public static void CopyTo<T>(List<T> source, Array target, int index, ErrSourceID src_id, string method_name, string target_name)
    {
        if (target == null)
        {
            ThrowSysError.argument_is_null(src_id, method_name, target_name);
        }

        // Multidimensional and non-zero-based arrays are rejected, as indexing here assumes one
        // zero-based dimension.
        if (target.Rank != 1)
        {
            ThrowSysError.invalid_arg(null, src_id, ErrMessageID.coll_err__invalid_arg__cant_copy_items_to_multidim_array_3
                , method_name
                , target_name
                , target.Rank
                );
        }



        // The range errors below report these bounds, which equal zero and Length minus one once
        // the lower-bound check has passed.
        int target_index__lower__inclusive = target.GetLowerBound(0);
        int target_index__upper__inclusive = target.GetUpperBound(0);



        if (target_index__lower__inclusive != NumericLimits.Int32__Zero)
        {
            ThrowSysError.invalid_arg(null, src_id, ErrMessageID.coll_err__invalid_arg__wrong_lower_bound_of_target_array_3
                , method_name
                , target_name
                , target_index__lower__inclusive
                );
        }




        if (index < 0)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, target_index__lower__inclusive, target_index__upper__inclusive);
        }

        if (index > target_index__upper__inclusive && index != target_index__upper__inclusive + 1)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, target_index__lower__inclusive, target_index__upper__inclusive);
        }



        if (source == null) { return; }

        int source__count = source.Count;

        if (source__count == NumericLimits.Int32__Zero) { return; }





        // Repeats the T[] overload's rule: an end index with items to copy is let through only at
        // zero, where the capacity check then reports the array as too small.
        if (index > target_index__upper__inclusive && index != NumericLimits.Int32__Zero)
        {
            ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, NumericLimits.Int32__Zero, target_index__upper__inclusive);
        }

        if (target_index__upper__inclusive - index < source__count - 1)
        {
            ThrowSysError.invalid_arg(null, src_id, ErrMessageID.coll_err__invalid_arg__cant_copy__target_array_is_small_5
                , method_name
                , target_name
                , source__count
                , index
                , target_index__upper__inclusive
                );
        }



        // Only the copy loop is guarded. Items written before a failing SetValue stay in the
        // target.
        try
        {
            for (int source_index = 0; source_index != source__count; ++source_index, ++index)
            {
                target.SetValue(source[source_index], index);
            }
        }
        catch (InvalidCastException e)
        {
            ThrowSysError.invalid_arg(e, src_id, ErrMessageID.coll_err__invalid_arg__incompatible_type_of_target_array_3
                , method_name
                , target_name
                , target.GetType().Name // tr: ex: Int32[]
                );
        }
    }
}

}
