/*
 * Gives fixed sizes for parameters holding an array of chars, bound as an array of WCHAR; the
 * value is never read. Each element is one character, SizeOf__WCHAR bytes in binary. No ANSI form
 * is offered: the int method returns -1 and the bind-info method returns zero.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_WCHAR descriptor and the ArrayChar in-parameter bind service.
    /// </summary>
    internal sealed class ValueService__ArrayChar
        : ValueService
    {
        // ctor

        private ValueService__ArrayChar()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_WCHAR, bind_services.BindService_ParamIn__ArrayChar.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            // One character per element.
            return (1);
        }

        public override byte GetParamValuePrecision(object value)
        {
            return (0);
        }

        public override byte GetParamValueScale(object value)
        {
            return (0);
        }

        public override int GetUnicodeTextPresentationLength(object value)
        {
            return (1);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            // Returns -1 because this service gives no ANSI length for a char element.
            return (-1);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (DBStructProps.SizeOf__WCHAR);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            return ((UIntPtr)1);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            // Zero is the UIntPtr counterpart of the -1 from GetAnsiTextPresentationLength.
            return (UIntPtr.Zero);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return ((UIntPtr)DBStructProps.SizeOf__WCHAR);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayChar Instance = new ValueService__ArrayChar();
    }
}
