/*
 * Gives fixed sizes for parameters holding an array of bytes. The value is never read: each
 * element is one unsigned byte, SizeOf__UI1 in binary and at most 3 characters as text.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_UI1 descriptor and the ArrayByte in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayByte
        : ValueService
    {
        // ctor

        private ValueService__ArrayByte()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_UI1, bind_services.BindService_ParamIn__ArrayByte.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.SizeOf__UI1);
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Three decimal digits cover the byte range 0 to 255.
            return (3);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // "255" is the longest text at 3 characters, and a byte never carries a sign.
            return (3);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (3);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__UI1);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // Same values as the int methods, returned as UIntPtr for bind info.
            return ((UIntPtr)3);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)3);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__UI1);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayByte Instance = new ValueService__ArrayByte();
    }
}
