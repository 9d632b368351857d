/*
 * Gives fixed sizes for parameters holding an array of booleans. Every method ignores the value
 * and returns constants: the element size SizeOf__BOOL for binary, and 5 characters for text in
 * either encoding.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_BOOL descriptor and the ArrayBoolean in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayBoolean
        : ValueService
    {
        // ctor

        private ValueService__ArrayBoolean()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_BOOL, bind_services.BindService_ParamIn__ArrayBoolean.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.SizeOf__BOOL); // just 2 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Precision and scale don't apply to a boolean, so both are 0.
            return (0);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // Five characters fit the longer literal, "false".
            return (5); // { true, false } are the only possible literals
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (5); // { true, false } are the only possible literals
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__BOOL);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // Same constants as the int methods, returned as UIntPtr for bind info.
            return ((UIntPtr)5); // { true, false } are the only possible literals
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)5); // { true, false } are the only possible literals
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__BOOL);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The single shared instance; the private constructor allows no other.
        /// </summary>
        public static readonly ValueService__ArrayBoolean Instance = new ValueService__ArrayBoolean();
    }
}
