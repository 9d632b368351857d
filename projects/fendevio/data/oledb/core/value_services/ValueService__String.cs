/*
 * Sizes String parameter values as VARWCHAR, bound through the String input bind service. Unlike
 * most value services, its sizes follow the value: it counts characters for text and multiplies
 * them by the WCHAR size for binary. No ANSI form is given, so the ANSI members return -1 or zero.
 * The binary length guards against overflow in both forms, returning -1 in the Int32 form and
 * throwing in the UIntPtr form.
 */
using System;
using System.Diagnostics;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__String : ValueService
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__String;

        public static readonly ValueService__String Instance = new ValueService__String();

        private ValueService__String() : base( DataType_OleDbTypeDescrs.sm_VARWCHAR
                                             , BindService_ParamIn__String.Instance
                                             )
        {
        }

        /// <summary>
        /// The size is the character count, so "abc" gives 3; the cast throws InvalidCastException
        /// for a non-string.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { Debug__CheckValue(value); return ((String)value).Length; }
        public override Byte GetParamValuePrecision(object value)                       { Debug__CheckValue(value); return 0; }
        public override Byte GetParamValueScale(object value)                           { Debug__CheckValue(value); return 0; }
        /// <summary>
        /// The Unicode length reuses the character count.
        /// </summary>
        public override Int32 GetUnicodeTextPresentationLength(Object value)            { Debug__CheckValue(value); return GetParamValueSize(value); }
        /// <summary>
        /// -1 means no ANSI length is given; the Array_Char type service clamps negatives to 0.
        /// </summary>
        public override Int32 GetAnsiTextPresentationLength(Object value)               { Debug__CheckValue(value); return -1; }
        public override Int32 GetBinaryPresentationLength(Object value)                 { Debug__CheckValue(value);
                                                                                            Int32 Chars__Num = GetParamValueSize(value);
                                                                                            // The check divides rather than multiplies, so the
                                                                                            // test itself cannot overflow; with a two-byte
                                                                                            // WCHAR, any count above Int32.MaxValue / 2 fails.
                                                                                            Boolean Overflow = (Int32.MaxValue / DBStructProps.SizeOf__WCHAR) < Chars__Num;
                                                                                            if(Overflow)
                                                                                            {
                                                                                                // -1 signals the overflow, and the Array_Binary type
                                                                                                // service turns negatives into 0.
                                                                                                return -1;
                                                                                            }
                                                                                            // For example, 10 characters with a two-byte WCHAR
                                                                                            // give 20 bytes.
                                                                                            return Chars__Num * DBStructProps.SizeOf__WCHAR;
                                                                                        }
        
        /// <summary>
        /// The bind-info Unicode length is the character count, converted by
        /// UIntPtrUtils.ToUIntPtr.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)   { Debug__CheckValue(value); return UIntPtrUtils.ToUIntPtr(((String)value).Length); }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)      { Debug__CheckValue(value); return UIntPtr.Zero; }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)        {   Debug__CheckValue(value);
                                                                                                    // ToUnsigned.Exec turns the Int32 length into UInt32
                                                                                                    // before the overflow test.
                                                                                                    UInt32  Chars__Num = ToUnsigned.Exec(((String)value).Length);
            // This uses the same divide-first test, against the largest UIntPtr value.
            bool Overflow = (UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR) < Chars__Num;
                                                                                                    if(Overflow)
                                                                                                    {
                                                                                                        // Here overflow throws through ThrowSysError instead
                                                                                                        // of returning a marker, because an unsigned UIntPtr
                                                                                                        // has no negative value to carry one.
                                                                                                        ThrowSysError.overflow_memory_size(ErrSourceID.ValueService__String);
                                                                                                    }
                                                                                                    // UIntPtrUtils.Mult forms the byte count only after
                                                                                                    // the overflow test has passed.
                                                                                                    return UIntPtrUtils.Mult(Chars__Num, DBStructProps.SizeOf__WCHAR);
                                                                                                }

        [Conditional("DEBUG")]
        static void Debug__CheckValue(object value)    
        {
            Debug.Assert(value != null);
            Debug.Assert(value is String);
        }
    }
}
