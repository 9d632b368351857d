/*
 * Sizes DateTime parameter values as DBTIMESTAMP structures, bound through the DateTime input bind
 * service. Every result is fixed, taken from DBStructProps or DateTimeUtils constants, so two
 * different DateTime values always get the same answers.
 */
using System;
using System.Diagnostics;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__DateTime : ValueService
    {
        public static readonly ValueService__DateTime Instance = new ValueService__DateTime();

        private ValueService__DateTime() : base( DataType_OleDbTypeDescrs.sm_DBTIMESTAMP
                                               , BindService_ParamIn__DateTime.Instance
                                               )
        {
        }

        /// <summary>
        /// The param size and the binary length both return the DBTIMESTAMP struct size.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.DBTIMESTAMP.SizeOf; }
        /// <summary>
        /// Precision 29 and scale 9 are returned for every value.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 29; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 9; }
        /// <summary>
        /// Both text lengths use the single maximum from DateTimeUtils, so they bound the longest
        /// text that constant allows rather than the text of this value.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return DateTimeUtils.Text__DatetimeValue__MaxLength; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return DateTimeUtils.Text__DatetimeValue__MaxLength; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.DBTIMESTAMP.SizeOf; }
        
        /// <summary>
        /// CChecked.CUIntPtr converts the Int32 constants to UIntPtr for the bind-info forms.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return CChecked.CUIntPtr(DateTimeUtils.Text__DatetimeValue__MaxLength); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return CChecked.CUIntPtr(DateTimeUtils.Text__DatetimeValue__MaxLength); }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return CChecked.CUIntPtr(DBStructProps.DBTIMESTAMP.SizeOf); }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // The Conditional attribute removes this check from release builds, so a wrong type is
            // not caught here.
            Debug.Assert(value != null);
            Debug.Assert(value is DateTime);
        }
    }

}
