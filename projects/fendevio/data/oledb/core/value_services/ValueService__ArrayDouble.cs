/*
 * Gives fixed sizes for parameters holding an array of doubles, bound as an array of R8. Each
 * element is SizeOf__R8 bytes in binary, with precision 15, scale 0 and up to 40 text characters.
 * The value is never read.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_R8 descriptor and the ArrayDouble in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayDouble
        : ValueService
    {
        // ctor

        private ValueService__ArrayDouble()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_R8, bind_services.BindService_ParamIn__ArrayDouble.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.SizeOf__R8); // 8 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            // 15 is the count of decimal digits a double keeps reliably.
            return (15);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // 40 characters in both encodings, whatever the value.
            return (40);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (40);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__R8); // 8 byte
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // UIntPtr versions of the same constants, for bind info.
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__R8); // 8 byte
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayDouble Instance = new ValueService__ArrayDouble();
    }
}
