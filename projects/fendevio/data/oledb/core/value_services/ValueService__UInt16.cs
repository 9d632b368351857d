/*
 * Gives fixed sizes for UInt16 parameter values, tied to the UI2 type descriptor and the UInt16
 * input bind service. Each result is a constant, and the value is checked only in debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__UInt16 : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor prevents any other.
        /// </summary>
        public static readonly ValueService__UInt16 Instance = new ValueService__UInt16();

        private ValueService__UInt16()
            : base(DataType_OleDbTypeDescrs.sm_UI2, BindService_ParamIn__UInt16.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the UI2 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__UI2; }
        /// <summary>
        /// Precision 5 is the digit count of 65535, the largest UInt16.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 5; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 5 fits "65535"; no sign place is needed for an unsigned type.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 5; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 5; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__UI2; }

        /// <summary>
        /// The bind-info forms return the same 5 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)5u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)5u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__UI2; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts run only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is UInt16);
        }
    }
}
