/*
 * Gives fixed sizes for SByte parameter values, tied to the I1 type descriptor and the SByte input
 * bind service. Each result is a constant, and the value is only type-checked in debug builds.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__SByte : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor prevents any other.
        /// </summary>
        public static readonly ValueService__SByte Instance = new ValueService__SByte();

        private ValueService__SByte()
            : base(DataType_OleDbTypeDescrs.sm_I1, BindService_ParamIn__SByte.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the I1 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__I1; }
        /// <summary>
        /// Precision 3 is the digit count of both 127 and -128.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 3; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// A text length of 4 is the width of "-128".
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 4; } // including negative sign
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 4; } // including negative sign
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__I1; }

        /// <summary>
        /// The bind-info forms return the same 4 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)4u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)4u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__I1; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts run only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is SByte);
        }
    }
}
