/*
 * Sizes parameters whose value is an array of byte arrays, bound as an array of variable-length
 * binary. Each length method walks the array, skips null elements, measures each byte[] with
 * Structure_ADP.calc_mem_size and keeps the largest byte count, so one buffer size fits every
 * element. The int-returning methods answer -1 when a size can't be measured, is too big for
 * Int32, or (for Unicode text) is an odd number of bytes. GetParamValueSize turns that -1 into 0.
 * The ParamBindInfo methods return UIntPtr and raise errors for the same problems instead of
 * returning -1.
 */
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;

namespace fendevio.data.oledb.core.value_services
{
    /// <summary>
    /// Holds no state. The base gets the ARRAY_VARBINARY type descriptor and the array-of-object
    /// in-parameter bind service, and the one shared object is Instance.
    /// </summary>
    internal sealed class ValueService__ArrayBinary
        : ValueService
    {
        /// <summary>
        /// Error source passed with every error raised here.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__ArrayBinary;

        // ctor

        private ValueService__ArrayBinary()
            : base(DataType_OleDbTypeDescrs.sm_ARRAY_VARBINARY, bind_services.BindService_ParamIn__ArrayObject.Instance)
        {
        }

        public override int GetParamValueSize(object value)
        {
            // Reuses the binary length: the largest element in bytes, or -1 on failure.
            int length = GetBinaryPresentationLength(value);
            if (length < 0)
            {
                // A failed measurement becomes a size of 0 rather than a negative size.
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
            // Running maximum in bytes; it stays 0 for an empty array or one holding only nulls.
            ulong max_length = UIntPtrUtils.Zero;
            // foreach over System.Array visits every element of every dimension, so
            // multi-dimensional arrays are measured too.
            foreach (object obj in (Array)value)
            {
                if (obj == null)
                {
                    continue; // from foreach
                }
                UIntPtr length;
                // A non-null element that is not a byte[] makes this cast throw
                // InvalidCastException.
                byte[] buffer = (byte[])obj;
                if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
                {
                    return (-1);
                }
                ulong numeric__length = UIntPtrUtils.ToNumeric(length);
                // Bytes must split evenly into WCHARs: with two-byte WCHARs, a 7-byte element
                // leaves remainder 1 and the whole call answers -1.
                if (numeric__length % DBStructProps.SizeOf__WCHAR > 0)
                {
                    return (-1);
                }
                if (max_length < numeric__length)
                {
                    max_length = numeric__length;
                }
            } // foreach
            // Bytes are turned into characters only once, after the scan: elements of 4 bytes,
            // null and 10 bytes give a maximum of 10, so 5 characters with two-byte WCHARs.
            ulong numeric__max_length = max_length / DBStructProps.SizeOf__WCHAR;
            // Checked on the ulong so the int cast below can't wrap.
            if (numeric__max_length > Int32.MaxValue)
            {
                return (-1);
            }
            return ((int)numeric__max_length);
        }

        public override int GetAnsiTextPresentationLength(object value)
        {
            // The ANSI length is the byte count itself with no division, so this method matches
            // GetBinaryPresentationLength step for step.
            ulong max_length = UIntPtrUtils.Zero;
            foreach (object obj in (Array)value)
            {
                if (obj == null)
                {
                    continue; // from foreach
                }
                UIntPtr length;   
                byte[] buffer = (byte[])obj;
                if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
                {
                    return (-1);
                }
                ulong numeric__length = UIntPtrUtils.ToNumeric(length);
                if (max_length < numeric__length)
                {
                    max_length = numeric__length;
                }
            } // foreach
            // A single element over Int32.MaxValue bytes gives -1 instead of a wrapped int.
            if (max_length > Int32.MaxValue)
            {
                return (-1);
            }
            return ((int)max_length);
        }

        public override int GetBinaryPresentationLength(object value)
        {
            // Largest element in bytes; for example, elements of 3, 0 and 8 bytes give 8.
            ulong max_length = UIntPtrUtils.Zero;
            foreach (object obj in (System.Array)value)
            {
                if (obj == null)
                {
                    continue; // from foreach
                }
                UIntPtr length;
                byte[] buffer = (byte[])obj;
                if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
                {
                    return (-1);
                }
                ulong numeric__length = UIntPtrUtils.ToNumeric(length);
                if (max_length < numeric__length)
                {
                    max_length = numeric__length;
                }
            } // foreach
            if (max_length > Int32.MaxValue)
            {
                return (-1);
            }
            return ((int)max_length);
        }

        /// <summary>
        /// Unlike the other methods, this one walks the array with DimensionIterator, so it knows
        /// each element's index and can name the failing element in the error.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(object value)
        {
            ulong max_length = UIntPtrUtils.Zero;
            Array array_value = (Array)value;
            for (var dim_iter = new DimensionIterator(array_value);
                dim_iter.Ok;
                dim_iter.Next())
            {
                // GetValue with the iterator's point reads the element at that multi-dimensional
                // index.
                object obj = array_value.GetValue(dim_iter.Point);
                if (obj == null)
                {
                    continue; // from for
                }
                byte[] buffer = (byte[])obj;
                UIntPtr length;
                // Where the int versions return -1, this one reports an overflow through
                // ThrowSysError.
                if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
                {
                    // overflow
                    ThrowSysError.overflow_memory_size(c_ErrSrcID);
                }
                ulong numeric__length = UIntPtrUtils.ToNumeric(length);
                // An odd byte count raises DB_E_CANTCONVERTVALUE carrying the byte count, plus a
                // second error entry with the element's index as text.
                if (numeric__length % DBStructProps.SizeOf__WCHAR > 0)
                {
                    // wrong size of the value
                    var eo = new OleDbException(HResultCode.DB_E_CANTCONVERTVALUE, c_ErrSrcID, ErrMessageID.value_svc__wrong_binary_length_of_unicode_string_1);
                    eo.push(numeric__length);
                    eo.add_error(HResultCode.DB_E_CANTCONVERTVALUE, c_ErrSrcID, ErrMessageID.common_err__failed_to_process_array_element__1);
                    eo.push(structure.Structure_ADP.array_index_to_string(dim_iter.Point));
                    eo.raise();
                }
                if (max_length < numeric__length)
                {
                    max_length = numeric__length;
                }
            } // for
            // The result is a character count, not a byte count.
            return (UIntPtrUtils.ToUIntPtr(max_length / DBStructProps.SizeOf__WCHAR));
        }

        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(object value)
        {
            // The ANSI bind length equals the binary one: the largest element in bytes.
            return (ParamBindInfo__GetBinaryPresentationLength(value));
        }

        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(object value)
        {
            // Same scan as GetBinaryPresentationLength but with no Int32 cap, because the result
            // is a UIntPtr; it is 0 for an empty or all-null array.
            ulong max_length = UIntPtrUtils.Zero;
            foreach (object obj in (Array)value)
            {
                if (obj == null)
                {
                    continue; // from foreach
                }
                UIntPtr length;
                byte[] buffer = (byte[])obj;
                if (!structure.Structure_ADP.calc_mem_size(buffer, out length))
                {
                    // overflow
                    ThrowSysError.overflow_memory_size(c_ErrSrcID);
                }
                ulong numeric__length = UIntPtrUtils.ToNumeric(length);
                if (max_length < numeric__length)
                {
                    max_length = numeric__length;
                }
            } // foreach
            return (UIntPtrUtils.ToUIntPtr(max_length));
        }

        // static

        [System.Diagnostics.Conditional("DEBUG")]
        private static void Debug__CheckValue(object value)
        {
        }

        /// <summary>
        /// The only instance, since the constructor is private; it keeps no per-call state, so one
        /// object serves all callers.
        /// </summary>
        public static readonly ValueService__ArrayBinary Instance = new ValueService__ArrayBinary();
    }
}
