/*
 * Gives fixed sizes for parameters holding an array of decimals, bound as an array of DECIMAL. The
 * binary size is the DECIMAL struct, the text length is 64 characters, and precision and scale are
 * 0. The value is never inspected, so every element gets the same sizes.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_DECIMAL descriptor and the ArrayDecimal in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayDecimal
        : ValueService
    {
        // ctor

        private ValueService__ArrayDecimal()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_DECIMAL, bind_services.BindService_ParamIn__ArrayDecimal.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.DECIMAL.SizeOf);
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Precision and scale are reported as 0 for every value.
            return (0);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // 64 characters in either encoding.
            return (64);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (64);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.DECIMAL.SizeOf);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // UIntPtr versions of the same constants, for bind info.
            return ((UIntPtr)64);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)64);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.DECIMAL.SizeOf);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayDecimal Instance = new ValueService__ArrayDecimal();
    }
}
