/*
 * Sizes Guid parameter values with the GUID type descriptor and the Guid input bind service. Each
 * answer is a constant, and all four text forms share Const__TEXT_PRESENT_LENGTH.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Guid : ValueService
    {
        public static readonly ValueService__Guid Instance = new ValueService__Guid();

        private ValueService__Guid()
            : base(DataType_OleDbTypeDescrs.sm_GUID, BindService_ParamIn__Guid.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the GUID struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__GUID; }
        /// <summary>
        /// Precision and scale are 0 for every value.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 0; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        /// <summary>
        /// The text length is the shared constant of 40, the same for Unicode and ANSI.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return Const__TEXT_PRESENT_LENGTH;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return Const__TEXT_PRESENT_LENGTH;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__GUID; }

        /// <summary>
        /// The bind-info forms cast the same constant through UInt32 to UIntPtr.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return (UIntPtr)(UInt32)Const__TEXT_PRESENT_LENGTH; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return (UIntPtr)(UInt32)Const__TEXT_PRESENT_LENGTH; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__GUID; }

        /// <summary>
        /// Changing this constant changes all four text-length members at once.
        /// </summary>
        private const Int32 Const__TEXT_PRESENT_LENGTH = 40;

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts run only in debug builds; in release any object is accepted.
            Debug.Assert(value != null);
            Debug.Assert(value is Guid);
        }
    }
}
