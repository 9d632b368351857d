/*
 * Sizes a parameter whose value is an array of char[] elements, bound as an array of
 * variable-length WCHAR strings. GetParamValueSize scans the array, skips null elements and
 * returns the longest element's character count. Every other length method builds on that result,
 * multiplying by SizeOf__WCHAR to get bytes. ANSI is not offered, and the byte length is checked
 * for overflow before multiplying.
 */
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_VARWCHAR descriptor and the bind service for char arrays bound as an
    /// array of BSTR.
    /// </summary>
    internal sealed class ValueService__ArrayChars_as_ArrayVarWChar
        : ValueService
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__ArrayChars_as_ArrayVarWChar;

        // ctor

        private ValueService__ArrayChars_as_ArrayVarWChar()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_VARWCHAR, bind_services.BindService_ParamIn__ArrayChars_as_ARRAY_BSTR.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            // Stays 0 for an empty array or one holding only null elements.
            int max_value_size = 0;
            foreach (object obj in (Array)value)
            {
                if (obj == null)
                {
                    continue;
                }
                // Each non-null element must be a char[]; any other type makes the cast throw.
                int length = ((char[])obj).Length;
                if (max_value_size < length)
                {
                    max_value_size = length;
                }
            } // foreach
            // Elements of 3 characters, null and 7 characters give 7.
            return (max_value_size);
        }

        public override byte GetParamValuePrecision(object value)
        {
            return (0);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // The Unicode length is the longest element, measured in characters.
            return (GetParamValueSize(value));
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (-1);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            int value_length = GetParamValueSize(value);
            // Divide-first check: any count above Int32.MaxValue / SizeOf__WCHAR returns -1;
            // otherwise 7 characters give 14 bytes with two-byte WCHARs.
            if ((Int32.MaxValue / DBStructProps.SizeOf__WCHAR) < value_length)
            {
                return (-1);
            }
            return (value_length * DBStructProps.SizeOf__WCHAR);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // Same maximum as GetParamValueSize, widened to UIntPtr.
            return (UIntPtrUtils.ToUIntPtr(GetParamValueSize(value)));
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            // Zero for ANSI, matching the -1 from GetAnsiTextPresentationLength.
            return (UIntPtr.Zero);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            uint value_length = ToUnsigned.Exec(GetParamValueSize(value));
            // Checked against the UIntPtr maximum before multiplying; a failure is reported as a
            // memory-size overflow.
            if ((UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR) < value_length)
            {
                // overflow
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }
            return (UIntPtrUtils.Mult(value_length, DBStructProps.SizeOf__WCHAR));
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayChars_as_ArrayVarWChar Instance = new ValueService__ArrayChars_as_ArrayVarWChar();
    }
}
