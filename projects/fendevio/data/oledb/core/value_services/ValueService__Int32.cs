/*
 * Gives fixed sizes for Int32 parameter values, tied to the I4 type descriptor and the Int32 input
 * bind service. Each result is a constant, and the value matters only to the debug-only type
 * check.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Int32 : ValueService
    {
        public static readonly ValueService__Int32 Instance = new ValueService__Int32();

        private ValueService__Int32()
            : base(DataType_OleDbTypeDescrs.sm_I4, BindService_ParamIn__Int32.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary size are both the I4 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__I4; }
        /// <summary>
        /// Precision 10 is the digit count of 2147483647, the largest Int32.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 10; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 11 fits "-2147483648", the widest Int32 text with its sign.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 11;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 11;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__I4; }

        /// <summary>
        /// The bind-info forms return the same 11 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)11u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)11u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__I4; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // Release builds skip these assertions, since Conditional("DEBUG") removes the calls.
            Debug.Assert(value != null);
            Debug.Assert(value is Int32);
        }
    }
}
