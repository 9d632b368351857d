/*
 * Sizes DateTimeOffset parameter values as DBTIMESTAMPOFFSET structures, bound through the
 * DateTimeOffset input bind service. Every answer is a constant, so the value itself matters only
 * to the debug-only type check.
 */
using System;
using System.Diagnostics;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__DateTimeOffset : ValueService
    {
        /// <summary>
        /// Holds the single shared instance, built once through the private constructor.
        /// </summary>
        public static readonly ValueService__DateTimeOffset Instance = new ValueService__DateTimeOffset();

        private ValueService__DateTimeOffset() : base( DataType_OleDbTypeDescrs.sm_DBTIMESTAMPOFFSET
                                                     , BindService_ParamIn__DateTimeOffset.Instance
                                                     )
        {
        }

        /// <summary>
        /// The param size and the binary length both return the DBTIMESTAMPOFFSET struct size from
        /// DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.DBTIMESTAMPOFFSET.SizeOf; }
        /// <summary>
        /// Precision is fixed at 34 and scale at 9; the precision is five more than the DateTime
        /// service returns for the same scale.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 34; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 9; }
        /// <summary>
        /// The text lengths come from the maximum defined in DateTimeOffsetUtils, one bound for
        /// every value.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return DateTimeOffsetUtils.Text__DateTimeOffsetValue__MaxLength; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return DateTimeOffsetUtils.Text__DateTimeOffsetValue__MaxLength; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.DBTIMESTAMPOFFSET.SizeOf; }

        /// <summary>
        /// The bind-info forms pass the same constants through the checked UIntPtr conversion.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return CChecked.CUIntPtr(DateTimeOffsetUtils.Text__DateTimeOffsetValue__MaxLength); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return CChecked.CUIntPtr(DateTimeOffsetUtils.Text__DateTimeOffsetValue__MaxLength); }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return CChecked.CUIntPtr(DBStructProps.DBTIMESTAMPOFFSET.SizeOf); }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts run only in debug builds; release builds do not check the value.
            Debug.Assert(value != null);
            Debug.Assert(value is DateTimeOffset);
        }
    }
}
