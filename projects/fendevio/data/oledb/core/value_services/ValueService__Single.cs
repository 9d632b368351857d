/*
 * Gives fixed sizes for Single parameter values, tied to the R4 type descriptor and the Single
 * input bind service. Every answer is a constant, and the value matters only to the debug-only
 * type check.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Single : ValueService
    {
        public static readonly ValueService__Single Instance = new ValueService__Single();

        private ValueService__Single()
            : base(DataType_OleDbTypeDescrs.sm_R4, BindService_ParamIn__Single.Instance)
        {
        }

        /// <summary>
        /// The param size and the binary length are both the R4 struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.SizeOf__R4; }
        /// <summary>
        /// Precision 7 and scale 0 are returned for every value.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 7; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// Both text forms use a fixed 40 characters, the same bound the Double service uses.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 40;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 40;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.SizeOf__R4; }

        /// <summary>
        /// The bind-info forms return the same 40 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__R4; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts exist only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is Single);
        }
    }
}
