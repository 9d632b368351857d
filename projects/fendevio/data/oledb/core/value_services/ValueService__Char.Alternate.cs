/*
 * Describes a single Char parameter value as WCHAR, bound through the Char input bind service.
 * Sizes are fixed per character, and no ANSI text form is offered.
 */
using System;
using System.Diagnostics;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Char : ValueService
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__Char;

        public static readonly ValueService__Char Instance = new ValueService__Char();

        private ValueService__Char() : base( DataType_OleDbTypeDescrs.sm_WCHAR
                                           , BindService_ParamIn__Char.Instance
                                           )
        {
        }

        /// <summary>
        /// The param size and the binary length are both the WCHAR struct size from DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__WCHAR; }
        public override Byte GetParamValuePrecision(object value)                       { DBG__CheckValue(value); return 0; }
        public override Byte GetParamValueScale(object value)                           { DBG__CheckValue(value); return 0; }
        /// <summary>
        /// The Unicode text length is one character, whatever the value.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { DBG__CheckValue(value); return 1; }
        /// <summary>
        /// -1 marks that no ANSI length is given; the Array_Char type service clamps any negative
        /// result to 0 before using it as a parameter size.
        /// </summary>
        public override Int32 GetAnsiTextPresentationLength(Object value)               { DBG__CheckValue(value); return -1; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__WCHAR; }

        /// <summary>
        /// The bind-info Unicode form returns sizeof(char), which is 2, through the checked UIntPtr
        /// conversion.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { DBG__CheckValue(value); return CChecked.CUIntPtr(sizeof(char)); }
        /// <summary>
        /// UIntPtr.Zero is the bind-info counterpart of the -1 returned by the Int32 ANSI form.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { DBG__CheckValue(value); return UIntPtr.Zero; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        { DBG__CheckValue(value); return (UIntPtr)(UInt32)DBStructProps.SizeOf__WCHAR; }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            // These asserts run only in debug builds; release builds return the constants for any
            // value.
            Debug.Assert(value != null);
            Debug.Assert(value is Char);
        }
    }
}
