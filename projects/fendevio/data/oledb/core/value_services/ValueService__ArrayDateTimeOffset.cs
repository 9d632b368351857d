/*
 * Gives fixed sizes for parameters holding an array of DateTimeOffset values, bound as an array of
 * DBTIMESTAMPOFFSET. The binary size is the struct's SizeOf, precision is 36, scale is 9 and the
 * text length is 40; none of these depend on the value.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_DBTIMESTAMPOFFSET descriptor and the ArrayDateTimeOffset
    /// in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayDateTimeOffset
        : ValueService
    {
        // ctor

        private ValueService__ArrayDateTimeOffset()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_DBTIMESTAMPOFFSET, bind_services.BindService_ParamIn__ArrayDateTimeOffset.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            return (DBStructProps.DBTIMESTAMPOFFSET.SizeOf);
        }

        public override byte GetParamValuePrecision(object value)
        {
            // Precision is larger than in the DateTime service, while scale stays at 9.
            return (36);
        }

        public override byte GetParamValueScale(object value)
        {
            return (9);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            // Same 40-character text length for both encodings.
            return (40);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (40);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.DBTIMESTAMPOFFSET.SizeOf);
        }

        /// <summary>
        /// UIntPtr versions of the same constants, for bind info.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return ((UIntPtr)40);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.DBTIMESTAMPOFFSET.SizeOf);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayDateTimeOffset Instance = new ValueService__ArrayDateTimeOffset();
    }
}
