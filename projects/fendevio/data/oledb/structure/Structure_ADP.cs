/*
 * Static, stateless helpers for the OLE DB structure code: defaulting null strings, unwrapping
 * enum and Nullable types, comparing names exactly or loosely, converting between bool and int,
 * sizing byte arrays, joining index arrays, escaping text for regular expressions and format
 * strings, and normalizing version strings. The helpers are independent of each other. The only
 * links are that the Equal methods wrap the Compare methods and the version builder uses IsDigit.
 */
using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

using fendevio.lib.structure;

namespace fendevio.data.oledb.structure
{

internal static class Structure_ADP
{
    /* — string bölgesi basladı — */

    public static string GetValueOrDefault(string value, string defaultValue)
    {
        // Only null is replaced; an empty string is returned as it is.
        if (value == null) { return defaultValue; }
        return value;
    }

    /* — type bölgesi basladı — */

    public static Type UnwrapMappingClrType(Type type)
    {
        // An enum type maps to its underlying integral type, so an enum declared as byte gives
        // System.Byte. Any other type comes back unchanged, including a Nullable of an enum, whose
        // IsEnum is false.
        Type another_type = type;

        if (type.IsEnum ) { another_type = Enum.GetUnderlyingType(another_type); }

        return another_type;
    }

    public static Type UnwrapNullableType(Type type)
    {
        // Nullable.GetUnderlyingType returns null for anything that is not a closed Nullable<T>,
        // so int? gives int and a plain int gives int.
        Type non_nullable_type = Nullable.GetUnderlyingType(type);
        if ( non_nullable_type != null) { return non_nullable_type; }

        return type;
    }

    /* — type bölgesi sonu — */

    /* — string bölgesi basladı (convert) — */

    public static int CompareName__Exact(string Name1, string Name2)
    {
        // Compares character codes one by one and is case-sensitive; a null string orders before
        // any non-null string, and two nulls are equal.
        return string.CompareOrdinal(Name1, Name2);
    }

    public static int CompareName__InExact(string Name1, string Name2)
    {
        CompareOptions _options = CompareOptions.IgnoreKanaType;


        _options |= CompareOptions.IgnoreCase;
        _options |= CompareOptions.IgnoreWidth;


        // Uses invariant-culture rules while ignoring case, full- and half-width forms and
        // hiragana/katakana differences, so "ABC" and "abc" compare as 0.
        int ret = CultureInfo.InvariantCulture.CompareInfo.Compare(Name1, Name2, _options);


        return ret;
    }

    public static bool EqualName__Exact(string Name1, string Name2)
    {
        return Structure_ADP.CompareName__Exact(Name1, Name2) == 0;
    }

    public static bool EqualName__InExact(string Name1, string Name2)
    {
        return Structure_ADP.CompareName__InExact(Name1, Name2) == 0;
    }

    /* — string bölgesi bitti (convert) — */

    /* — numeric bölgesi basladı — */

    public static int bool_to_int(bool value)
    {
        return value ? 1 : 0;
    }

    public static bool int_to_bool(int value)
    {
        return value != 0;
    }


    public static byte int_to_byte(int value)
    {
        return (byte)value;
    }

    /* — numeric bölgesi bitti — */

    /* — size bölgesi basladı — */

    public static bool calc_mem_size(byte[] bytes, out UIntPtr cb)
    {
        // cb is set to zero first, so both early returns report a zero size with success.
        cb = UIntPtr.Zero;

        if (bytes == null) { return true; }

        // GetUpperBound(0) is Length - 1, which is -1 for an empty array; the size is rebuilt
        // below as upper index plus one.
        int zero_base__bytes__upper_idx = bytes.GetUpperBound(0);

        if (zero_base__bytes__upper_idx == -1)
        {
            return true;
        }


        uint delta_bytes = ToUnsigned.Exec(zero_base__bytes__upper_idx);

        ulong cb_max = UIntPtrUtils.MaxValue;
        ulong cb__64 = UIntPtrUtils.Zero;


        // Each addition is checked against the UIntPtr maximum before it is made. A false result
        // means the size does not fit in a pointer-sized value, and cb stays zero.
        if (cb_max - cb__64 < delta_bytes)
        {
            return false;
        }

        cb__64 += delta_bytes;


        if (cb_max - cb__64 < 1)
        {
            return false;
        }

        // For a 10-byte array the upper index is 9, and 9 + 1 gives cb = 10.
        cb__64 += 1;


        cb = UIntPtrUtils.ToUIntPtr(cb__64);

        return true;
    }

    /* — size bölgesi bitti — */

    /* — conversion bölgesi bitti — */

    public static string array_index_to_string(int[] index)
    {
        // Null and empty arrays both give an empty string.
        if (index == null)
        {
            return string.Empty;
        }

        if (index.Length == 0)
        {
            return string.Empty;
        }

        var stringBuilder = new StringBuilder();
        int length = index.Length;
        for (int zero_base__i = fendevio.lib.structure.NumericLimits.GetZeroValue(length); zero_base__i != length; ++zero_base__i)
        {
            // A comma is written before every element except the one at index 0, so when the loop
            // starts at 0, {2,0,5} becomes "2,0,5".
            if (zero_base__i != 0)
            {
                stringBuilder.Append(',');
            }
            stringBuilder.Append(index[zero_base__i]);
        }
        return stringBuilder.ToString();
    }

    /* — regexp bölgesi basladı — */

    public static void RegExp__EscapeSpecialCharacters(string unescapedString, StringBuilder escapedString)
    {
        // A null input appends nothing. Otherwise the Regex.Escape output, which makes
        // metacharacters such as '.' or '(' literal, is appended to the caller's builder.
        if (unescapedString == null)
        {
            return;
        }

        escapedString.Append(Regex.Escape(unescapedString));
    }

    /* — regexp bölgesi bitti — */

    /* - format bölgesi basladı — */

    public static void Format__EscapeSpecialCharacters(string unescapedString, StringBuilder escapedString)
    {
        if (unescapedString == null)
        {
            return;
        }


        // Each brace is written twice so that it is literal in a composite format string: "a{b}"
        // becomes "a{{b}}", and string.Format prints that back as "a{b}".
        int zero_base__unescapedString__length = unescapedString.Length;

        for (int zero_base__i = NumericLimits.GetZeroValue(zero_base__unescapedString__length); zero_base__i != zero_base__unescapedString__length; ++zero_base__i)
        {
            char unescapedCharacter = unescapedString[zero_base__i];

            // If the character is a format character, replace with two copies
            if (unescapedCharacter == '{' || unescapedCharacter == '}')
            {
                escapedString.Append(unescapedCharacter);
            }

            // Write out unescaped character
            escapedString.Append(unescapedCharacter);
        }
    }

    /* - format bölgesi bitti — */

    /* — version bölgesi basladı — */

    public static bool IsDigit(char c)
    {
        // Only ASCII '0' to '9' count, unlike char.IsDigit, which also accepts other Unicode
        // digits.
        return '0' <= c && c <= '9';
    }

    /// <summary>
    /// Splits the input into dot-separated digit components and rewrites each one to the width
    /// given for its position. It returns the default Structure_ValueWithNull on bad syntax, on a
    /// component count that differs from widths.Length, or on a component wider than its width.
    /// With widths {2,2,4}, "8.0.1" gives "08.00.0001".
    /// </summary>
    public static Structure_ValueWithNull<string> BuildNormalizedVersion_N(string originalVersion, int[] widths)
    {
        if (originalVersion == null) { return default(Structure_ValueWithNull<string>); }


        var originalVersionLength = originalVersion.Length;

        int charIndex = 0;
        int componentLength = 0;

        var widthIndex = 0;
        var numberOfComponents = widths.Length;

        // build a new ServerVersion
        StringBuilder normalizedVersion = null;


        while (true)
        {
            if (charIndex == originalVersionLength)
            {
                break;
            }

            if (charIndex > 0) // components after the first one must start with '.'
            {
                if (originalVersion[charIndex] != '.')
                {
                    return default(Structure_ValueWithNull<string>);
                }
                // After the dot is skipped, an input such as "1." fails below, because nothing
                // follows the dot and componentLength is 0.
                ++charIndex;
            }


            int startIndex = charIndex;


            // Leading zeros are counted separately so that they are not held against the width,
            // but they still count toward componentLength.
            while (charIndex != originalVersionLength && originalVersion[charIndex] == '0')
            {
                ++charIndex;
            }
            var leadingZeroCount = charIndex - startIndex;


            while (charIndex != originalVersionLength && IsDigit(originalVersion[charIndex]))
            {
                ++charIndex;
            }
            componentLength = charIndex - startIndex;


            // make sure we have at least one digit for each component
            if (componentLength == 0)
            {
                return default(Structure_ValueWithNull<string>);
            }


            if (numberOfComponents <= widthIndex)
            {
                return default(Structure_ValueWithNull<string>);
            }



            // Only significant digits are tested against the width: "0012" has length 4 minus 2
            // zeros, which is 2, so it fits a width of 2.
            if (widths[widthIndex] < componentLength - leadingZeroCount)
            {
                return default(Structure_ValueWithNull<string>);
            }



            // add the '.' between digit components
            if (normalizedVersion == null)
            {
                normalizedVersion = new StringBuilder();
            }
            else
            {
                normalizedVersion.Append('.');
            }


            var shouldPad = widths[widthIndex] > componentLength;

            if (!shouldPad)
            {
                // Keeps the last width characters and drops the surplus leading zeros, so "0012"
                // at width 2 appends "12". A component exactly as long as its width is copied
                // whole.
                normalizedVersion.Append(originalVersion, startIndex + componentLength - widths[widthIndex], widths[widthIndex]);
            }
            else
            {
                // Short components get zeros on the left: "8" at width 2 becomes "08".
                var padding = widths[widthIndex] - componentLength;
                normalizedVersion.Append('0', padding);
                normalizedVersion.Append(originalVersion, startIndex, componentLength);
            }


            ++widthIndex;
        }


        // Too few components also fail, including an empty input string: "8.0" with three widths
        // returns the default.
        if (widthIndex < numberOfComponents)
        {
            return default(Structure_ValueWithNull<string>);
        }


        return new Structure_ValueWithNull<string>(normalizedVersion.ToString());
    }

    /* — version bölgesi bitti — */
}
}
