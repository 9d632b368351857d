/*
 * Gives fixed sizes for parameters holding an array of Guid values, bound as an array of GUID.
 * Each element is the GUID struct size in binary and 38 characters as text, with no precision or
 * scale. The value is never read.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_GUID descriptor and the ArrayGuid in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayGuid
        : ValueService
    {
        // ctor

        private ValueService__ArrayGuid()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_GUID, bind_services.BindService_ParamIn__ArrayGuid.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.GUID.SizeOf); // 16 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Precision and scale don't apply to a GUID, so both are 0.
            return (0);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // 38 characters fit the braced form: 32 hex digits, 4 hyphens and 2 braces.
            return (38);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (38);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.GUID.SizeOf); // 16 byte
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // UIntPtr versions of the same constants, for bind info.
            return ((UIntPtr)38);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)38);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.GUID.SizeOf); // 16 byte
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayGuid Instance = new ValueService__ArrayGuid();
    }
}
