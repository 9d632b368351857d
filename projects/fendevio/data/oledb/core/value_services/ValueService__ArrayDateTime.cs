/*
 * Gives fixed sizes for parameters holding an array of DateTime values, bound as an array of
 * DBTIMESTAMP. The binary size is the DBTIMESTAMP struct, precision is 29 and scale is 9, and the
 * text length is 40 in both encodings. The value is never read.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_DBTIMESTAMP descriptor and the ArrayDateTime in-parameter bind
    /// service.
    /// </summary>
    internal sealed class ValueService__ArrayDateTime
        : ValueService
    {
        // ctor

        private ValueService__ArrayDateTime()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_DBTIMESTAMP, bind_services.BindService_ParamIn__ArrayDateTime.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.DBTIMESTAMP.SizeOf); // 16 byte
        }

        public override byte GetParamValuePrecision(object value)
        {
            return (29);
        }

        public override byte GetParamValueScale(object value)
        {
            // Precision and scale are the same fixed pair for every value.
            return (9);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // Unicode and ANSI text share the fixed 40-character length.
            return (40);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (40);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.DBTIMESTAMP.SizeOf); // 16 byte
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // The bind-info lengths repeat the int values as UIntPtr.
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.DBTIMESTAMP.SizeOf); // 16 byte
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayDateTime Instance = new ValueService__ArrayDateTime();
    }
}
