/*
 * Gives fixed sizes for Double parameter values, bound through the R8 type descriptor and the
 * Double input bind service. Every result is a constant, and the value is only type-checked in
 * debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Double : ValueService
    {
        public static readonly ValueService__Double Instance = new ValueService__Double();

        private ValueService__Double()
            : base(DataType_OleDbTypeDescrs.sm_R8, BindService_ParamIn__Double.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the R8 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__R8; }
        /// <summary>
        /// Precision 15 and scale 0 are returned for every value.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 15; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        /// <summary>
        /// Both text lengths are a fixed 40 characters, not the length of this value's text.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return 40; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return 40; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__R8; }

        /// <summary>
        /// The bind-info forms repeat 40 as a UIntPtr literal.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__R8; }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts exist only in debug builds; release builds return the constants for
            // any input.
            Debug.Assert(value != null);
            Debug.Assert(value is Double);
        }
    }
}
