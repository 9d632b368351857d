/*
 * Sizes a parameter whose value is a single byte[] bound as one variable-length binary value,
 * rather than as an array of bytes. Every method measures the buffer with
 * Structure_ADP.calc_mem_size. The int methods return -1 when that fails or the length passes
 * Int32.MaxValue, and the ParamBindInfo methods report an overflow error instead. The Unicode
 * length treats the bytes as WCHARs and refuses an odd byte count, and GetParamValueSize is the
 * binary length with -1 turned into 0.
 */
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// The base gets the VARBINARY descriptor and the bind service for a byte array bound as BYTES.
    /// </summary>
    internal sealed class ValueService__ArrayByte_as_VarBinary
        : ValueService
    {
        /// <summary>
        /// Error source for the errors raised by the ParamBindInfo methods.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__ArrayByte_as_VarBinary;

        // ctor

        private ValueService__ArrayByte_as_VarBinary()
            : base(DataType_OleDbTypeDescrs.sm_VARBINARY, bind_services.BindService_ParamIn__ArrayByte_as_BYTES.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
           // A 10-byte buffer gives 10; a failed measurement gives -1, which is returned here as
           // 0.
           int length = GetBinaryPresentationLength(value);
           if (length < 0)
           {
              return (0);
           }
           return (length);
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
            UIntPtr length;
            // The value must be a byte[]; any other type makes the cast throw.
            byte[] buffer = (byte[])value;
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
                return (-1);
            }
            ulong numeric__length = UIntPtrUtils.ToNumeric(length);
            // Only whole WCHARs count: with two-byte WCHARs, 9 bytes leave remainder 1 and the
            // answer is -1, while 10 bytes give 5 characters.
            if (numeric__length % DBStructProps.SizeOf__WCHAR > 0)
            {
                return (-1);
            }
            numeric__length /= DBStructProps.SizeOf__WCHAR ;
            // Checked after the division, so the int cast below can't wrap.
            if (numeric__length > Int32.MaxValue)
            {
                return (-1);
            }
            return ((int)numeric__length);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            UIntPtr length;
            byte[] buffer = (byte[])value;
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
                return (-1);
            }
            // The ANSI length is the byte count itself; it must fit in Int32 before the narrowing
            // cast.
            if (!UIntPtrUtils.CanConvertToInt32(length))
            {
                return (-1);
            }
            // The cast goes through uint because UIntPtr converts explicitly to uint; the check
            // above has already bounded the value.
            return ((int)(uint)length);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            // Same steps as the ANSI length: the buffer size in bytes, or -1 if it can't be
            // measured or is too big for an int.
            UIntPtr length;
            byte[] buffer = (byte[])value;
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
                return (-1);
            }
            if (!UIntPtrUtils.CanConvertToInt32(length))
            {
                return (-1);
            }
            return ((int)(uint)length);
        }

        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            UIntPtr length;
            byte[] buffer = (byte[])value;
            // A failed measurement is reported as a memory-size overflow.
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
               // overflow
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }
            ulong numeric__length = UIntPtrUtils.ToNumeric(length);
            // An odd byte count raises DB_E_CANTCONVERTVALUE, with the byte length as the message
            // argument.
            if (numeric__length % DBStructProps.SizeOf__WCHAR > 0)
            {
                // wrong size of the value
                var eo = new OleDbException(HResultCode.DB_E_CANTCONVERTVALUE, c_ErrSrcID, ErrMessageID.value_svc__wrong_binary_length_of_unicode_string_1);
                eo.push(length);
                eo.raise();
            }
            // The result is in characters: 10 bytes give 5.
            return (UIntPtrUtils.ToUIntPtr(numeric__length / DBStructProps.SizeOf__WCHAR));
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            UIntPtr length;
            byte[] buffer = (byte[])value;
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
                // overflow
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }
            // The byte count is returned as is; no Int32 limit applies to a UIntPtr result.
            return (length);
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            UIntPtr length;
            byte[] buffer = (byte[])value;
            if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
            {
                // overflow
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }
            return (length);
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The sole instance, since the constructor is private.
        /// </summary>
        public static readonly ValueService__ArrayByte_as_VarBinary Instance = new ValueService__ArrayByte_as_VarBinary();
    }
}
