/*
 * Sizes Stream parameter values, bound as LONGVARBINARY through the Stream input bind service.
 * Every size and length is Int32.MaxValue, so no member reads or measures the stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Stream : ValueService
    {
        /// <summary>
        /// Holds the single shared instance, created once through the private constructor.
        /// </summary>
        public static readonly ValueService__Stream Instance = new ValueService__Stream();

        private ValueService__Stream() : base( DataType_OleDbTypeDescrs.sm_LONGVARBINARY
                                             , BindService_ParamIn__Stream.Instance
                                             )
        {
        }

        /// <summary>
        /// Int32.MaxValue is returned whatever the stream's length or position, and calling this
        /// member leaves the stream untouched.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return Int32.MaxValue; }
        /// <summary>
        /// Precision and scale are 0 for every stream.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 0; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// The text and binary lengths all use the same Int32.MaxValue bound.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return Int32.MaxValue; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return Int32.MaxValue; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return Int32.MaxValue; }

        /// <summary>
        /// UIntPtrUtils.ToUIntPtr converts that bound for the bind-info forms.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        
        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts run only in debug builds, so in release a non-Stream value still gets
            // the same answers.
            Debug.Assert(value != null);
            Debug.Assert(value is Stream);
        }
    }
}
