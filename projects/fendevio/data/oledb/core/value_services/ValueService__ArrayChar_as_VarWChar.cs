/*
 * Sizes a parameter whose value is one char[] bound as a single variable-length WCHAR string.
 * Lengths come straight from the array's Length: characters for text and for GetParamValueSize,
 * and characters times SizeOf__WCHAR for binary. A divide-first check keeps that multiplication
 * from overflowing. ANSI is not offered: the int method returns -1 and the bind-info method
 * returns zero.
 */
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the VARWCHAR descriptor and the bind service for a char array bound as WSTR.
    /// </summary>
    internal sealed class ValueService__ArrayChar_as_VarWChar
        : ValueService
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__ArrayChar_as_VarWChar;

        // ctor

        private ValueService__ArrayChar_as_VarWChar()
            : base(DataType_OleDbTypeDescrs.sm_VARWCHAR, bind_services.BindService_ParamIn__ArrayChar_as_WSTR.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            // The value must be a char[]; its size is its character count.
            return (((char[])value).Length);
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
            return (GetParamValueSize(value));
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (-1);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            int value_length = GetParamValueSize(value);
            // Dividing first avoids overflow: with a two-byte WCHAR, any length above
            // Int32.MaxValue / 2 returns -1, while a length of 6 gives 12 bytes.
            if ((Int32.MaxValue / DBStructProps.SizeOf__WCHAR) < value_length)
            {
                return (-1);
            }
            return (value_length * DBStructProps.SizeOf__WCHAR);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            return (UIntPtrUtils.ToUIntPtr(((char[])value).Length));
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return (UIntPtr.Zero);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            // An array's Length is never negative; below it is compared in unsigned form against
            // the UIntPtr range.
            uint value_length = ToUnsigned.Exec(((char[])value).Length);
            // Same divide-first test, this time against the UIntPtr maximum; a failure is reported
            // as a memory-size overflow.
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
        public static readonly ValueService__ArrayChar_as_VarWChar Instance = new ValueService__ArrayChar_as_VarWChar();
    }
}
