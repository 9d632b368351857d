/*
 * Gives fixed sizes for UInt64 parameter values, tied to the UI8 type descriptor and the UInt64
 * input bind service. Every answer is a constant, and the value is only type-checked in debug
 * builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__UInt64 : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor prevents any other.
        /// </summary>
        public static readonly ValueService__UInt64 Instance = new ValueService__UInt64();

        private ValueService__UInt64()
            : base(DataType_OleDbTypeDescrs.sm_UI8, BindService_ParamIn__UInt64.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the UI8 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__UI8; }
        /// <summary>
        /// Precision 20 is the digit count of 18446744073709551615, the largest UInt64.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 20; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 20 fits that same 20-digit maximum, with no sign place.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 20; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 20; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__UI8; }

        /// <summary>
        /// The bind-info forms return the same 20 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)20u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)20u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__UI8; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts run only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is UInt64);
        }
    }
}
