/*
 * Gives fixed sizes for Int16 parameter values, tied to the I2 type descriptor and the Int16 input
 * bind service. Each result is a constant and is checked against the value only in debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Int16 : ValueService
    {
        public static readonly ValueService__Int16 Instance = new ValueService__Int16();

        private ValueService__Int16()
            : base(DataType_OleDbTypeDescrs.sm_I2, BindService_ParamIn__Int16.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the I2 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__I2; }
        /// <summary>
        /// Precision 5 is the digit count of 32767, the largest Int16.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 5; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 6 fits the widest Int16 text, "-32768", sign included.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return 6;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return 6;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__I2; }

        /// <summary>
        /// The bind-info forms pass 6 through the checked UIntPtr conversion.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return CChecked.CUIntPtr(6); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return CChecked.CUIntPtr(6); }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__I2; }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts run only in debug builds, because Conditional("DEBUG") removes the
            // calls otherwise.
            Debug.Assert(value != null);
            Debug.Assert(value is Int16);
        }
    }
}
