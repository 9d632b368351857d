/*
 * Sizes parameters whose value is an array of arbitrary objects, bound as an array of VARIANT.
 * Only the element size is known: the size of one VARIANT. No text or binary length is given, so
 * the int methods return -1 and the bind-info methods return zero, whatever the value.
 */
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the ARRAY_VARIANT descriptor and the array-of-object bind service, which is
    /// the same bind service the byte-array-array service uses.
    /// </summary>
    internal sealed class ValueService__ArrayCommon
        : ValueService
    {
        // ctor

        private ValueService__ArrayCommon()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_VARIANT, bind_services.BindService_ParamIn__ArrayObject.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            // Every element takes one VARIANT, whatever it holds.
            return (DBStructProps.VARIANT.SizeOf);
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
            // Returns -1 because no text length can be given for an arbitrary element.
            return (-1);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            return (-1);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            return (-1);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            // Zero is the UIntPtr counterpart of the -1 from the int methods.
            return (UIntPtr.Zero);
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            return (UIntPtr.Zero);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            return (UIntPtr.Zero);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayCommon Instance = new ValueService__ArrayCommon();
    }
}
