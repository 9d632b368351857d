/*
 * Gives fixed sizes for parameters holding an array of 32-bit integers, bound as an array of I4.
 * Each element is SizeOf__I4 bytes in binary, with precision 10, scale 0 and at most 11 text
 * characters. The value is never read.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_I4 descriptor and the ArrayInt32 in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayInt32
        : ValueService
    {
        // ctor

        private ValueService__ArrayInt32()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_I4, bind_services.BindService_ParamIn__ArrayInt32.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.SizeOf__I4); // 4 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Ten digits hold 2147483647, the largest Int32.
            return (10);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // Eleven characters fit "-2147483648", the longest Int32 text once its sign is
            // included.
            return (11);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (11);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__I4); // 4 byte
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // UIntPtr versions of the same constants, for bind info.
            return ((UIntPtr)11);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)11);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__I4); // 4 byte
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayInt32 Instance = new ValueService__ArrayInt32();
    }
}
