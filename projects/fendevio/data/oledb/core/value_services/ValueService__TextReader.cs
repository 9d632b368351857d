/*
 * Sizes TextReader parameter values, bound as LONGVARWCHAR through the TextReader input bind
 * service. Every size and length is Int32.MaxValue, so nothing is read from the reader to produce
 * an answer.
 */
using System;
using System.Diagnostics;
using System.IO;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__TextReader : ValueService
    {
        /// <summary>
        /// Holds the single shared instance, built once through the private constructor.
        /// </summary>
        public static readonly ValueService__TextReader Instance = new ValueService__TextReader();

        private ValueService__TextReader() : base( DataType_OleDbTypeDescrs.sm_LONGVARWCHAR
                                                 , BindService_ParamIn__TextReader.Instance
                                                 )
        {
        }

        /// <summary>
        /// The same Int32.MaxValue is returned whatever the reader holds and however far it has
        /// been read.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return Int32.MaxValue; }
        /// <summary>
        /// Precision and scale are 0 for every reader.
        /// </summary>
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 0; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// The Unicode, ANSI and binary lengths all share that bound.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return Int32.MaxValue; }
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return Int32.MaxValue; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value); return Int32.MaxValue; }

        /// <summary>
        /// The bind-info forms convert the bound with UIntPtrUtils.ToUIntPtr.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(Int32.MaxValue); }
        
        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            // These asserts run only in debug builds, so in release a non-TextReader value still
            // gets the same answers.
            Debug.Assert(value != null);
            Debug.Assert(value is TextReader);
        }
    }
}
