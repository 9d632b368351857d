/*
 * Gives fixed sizes for Int64 parameter values, tied to the I8 type descriptor and the Int64 input
 * bind service. Every answer is a constant, and the value is checked only in debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Int64 : ValueService
    {
        public static readonly ValueService__Int64 Instance = new ValueService__Int64();

        private ValueService__Int64()
            : base(DataType_OleDbTypeDescrs.sm_I8, BindService_ParamIn__Int64.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the I8 struct size.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__I8; }
        /// <summary>
        /// Precision 19 is the digit count of 9223372036854775807, the largest Int64.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 19; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 20 fits "-9223372036854775808", which is 19 digits plus the sign.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 20;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 20;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__I8; }

        /// <summary>
        /// The bind-info forms return the same 20 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)20u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)20u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__I8; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts exist only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is Int64);
        }
    }
}
