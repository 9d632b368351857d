/*
 * Gives fixed sizes for parameters holding an array of 16-bit integers, bound as an array of I2.
 * Each element is SizeOf__I2 bytes in binary, with precision 5, scale 0 and at most 6 text
 * characters. The value is never read.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_I2 descriptor and the ArrayInt16 in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayInt16
        : ValueService
    {
        // ctor

        private ValueService__ArrayInt16()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_I2, bind_services.BindService_ParamIn__ArrayInt16.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.SizeOf__I2); // 2 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Five digits hold 32767, the largest Int16.
            return (5);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // Six characters fit "-32768", the longest Int16 text once its sign is included.
            return (6);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (6);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__I2); // 2 byte
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // UIntPtr versions of the same constants, for bind info.
            return ((UIntPtr)6);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)6);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__I2); // 2 byte
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayInt16 Instance = new ValueService__ArrayInt16();
    }
}
