/*
 * Gives fixed sizes for UInt32 parameter values, tied to the UI4 type descriptor and the UInt32
 * input bind service. Each result is a constant, and the value matters only to the debug-only type
 * check.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__UInt32 : ValueService
    {
        public static readonly ValueService__UInt32 Instance = new ValueService__UInt32();

        private ValueService__UInt32()
            : base(DataType_OleDbTypeDescrs.sm_UI4, BindService_ParamIn__UInt32.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the UI4 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__UI4; }
        /// <summary>
        /// Precision 10 is the digit count of 4294967295, the largest UInt32.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 10; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 10 fits "4294967295", with no sign place because the type is unsigned.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 10; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 10; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__UI4; }

        /// <summary>
        /// The bind-info forms return the same 10 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)10u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)10u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__UI4; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts exist only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is UInt32);
        }
    }
}
