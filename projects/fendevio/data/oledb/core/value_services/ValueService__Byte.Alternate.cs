/*
 * Gives fixed sizes for Byte parameter values, bound through the UI1 type descriptor and the Byte
 * input bind service. Every answer is a constant, and the value is only checked in debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Byte : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor prevents any other.
        /// </summary>
        public static readonly ValueService__Byte Instance = new ValueService__Byte();

        private ValueService__Byte()
            : base(DataType_OleDbTypeDescrs.sm_UI1, BindService_ParamIn__Byte.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the UI1 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__UI1; }
        /// <summary>
        /// Precision 3 and both text lengths of 3 match the widest Byte text, "255".
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 3; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return 3; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return 3; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__UI1; }

        /// <summary>
        /// The bind-info forms repeat the text length of 3 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return (UIntPtr)3u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return (UIntPtr)3u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__UI1; }

        /// <summary>
        /// Conditional("DEBUG") strips every call to this check from release builds, so a wrong
        /// type is not caught there.
        /// </summary>
        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            Debug.Assert(value != null);
            Debug.Assert(value is Byte);
        }
    }
}
