/*
 * Sizes TimeSpan parameter values as DBTIME2 structures, bound through the TimeSpan input bind
 * service. Every answer is a constant, and the struct size comes from DBStructProps.
 */
using System;
using System.Diagnostics;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__TimeSpan : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor prevents any other.
        /// </summary>
        public static readonly ValueService__TimeSpan Instance = new ValueService__TimeSpan();

        private ValueService__TimeSpan() : base( DataType_OleDbTypeDescrs.sm_DBTIME2
                                               , BindService_ParamIn__TimeSpan.Instance
                                               )
        {
        }

        /// <summary>
        /// The param size and the binary length are both the DBTIME2 struct size.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return DBStructProps.DBTIME2.SizeOf; }
        /// <summary>
        /// Precision 18 and scale 9 are returned for every value; the scale matches the DateTime
        /// service.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 18; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 9; }
        /// <summary>
        /// Both text forms use a fixed 40 characters, whatever the span.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return 40;}
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return 40;}
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return DBStructProps.DBTIME2.SizeOf; }

        /// <summary>
        /// The bind-info forms return the same 40 as UIntPtr literals.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return (UIntPtr)40u; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.DBTIME2.SizeOf; }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts exist only in debug builds; release builds accept any value.
            Debug.Assert(value != null);
            Debug.Assert(value is TimeSpan);
        }
    }
}
