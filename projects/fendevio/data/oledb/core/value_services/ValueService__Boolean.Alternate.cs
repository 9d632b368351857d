/*
 * Reports fixed sizes for Boolean parameter values, tied to the BOOLEAN type descriptor and the
 * Boolean input bind service. No result depends on the value itself, which is only checked in
 * debug builds.
 */
using System;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Boolean : ValueService
    {
        /// <summary>
        /// Holds the single shared instance; the private constructor keeps it the only one.
        /// </summary>
        public static readonly ValueService__Boolean Instance = new ValueService__Boolean();

        private ValueService__Boolean() : base( DataType_OleDbTypeDescrs.sm_BOOLEAN
                                              , bind_services.BindService_ParamIn__Boolean.Instance
                                              )
        {
        }

        /// <summary>
        /// Every member first runs DBG__CheckValue, whose calls the Conditional attribute removes
        /// from release builds.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return 2; }
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 1; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        /// <summary>
        /// FalseString, "False" (5 chars), is the longer text, so either value fits; the text
        /// length is the same for every value.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return Boolean.FalseString.Length; }
        /// <summary>
        /// The ANSI length equals the Unicode one because both Boolean texts contain only ASCII
        /// letters.
        /// </summary>
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return Boolean.FalseString.Length; }
        /// <summary>
        /// sizeof(Boolean) is 1 byte in C#.
        /// </summary>
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return sizeof(Boolean); }
        
        /// <summary>
        /// The bind-info forms return the same numbers as UIntPtr, cast through UInt32.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return (UIntPtr)(UInt32)Boolean.FalseString.Length; }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return (UIntPtr)(UInt32)Boolean.FalseString.Length; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)sizeof(Boolean); }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts fire only in debug builds; in release a null or non-Boolean value
            // passes through unchecked.
            Debug.Assert(value != null);
            Debug.Assert(value is Boolean);
        }
    }
}
