/*
 * Wraps the parameter-info arrays that ICommandWithParameters::GetParameterInfo allocates and
 * converts them into managed TDBParamInfo objects. Create stores the returned count, the
 * DBPARAMINFO array pointer and the names buffer pointer directly in the SafeHandle's fields.
 * GetValues reads each record while holding a reference on the handle. ReleaseHandle releases
 * every non-null pTypeInfo interface in the array and then frees both the array and the names
 * buffer through the COM API provider's CoTaskMemFree.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.threading;

namespace fendevio.lib.oledb
{
    // Информация о параметрах помандного текста/таблицы. Аналог DBPARAMINFO.

    public  sealed  class   TDBParamInfo
    {
        /// <summary>
        /// Plain copy of one DBPARAMINFO record; Name is a managed copy of the native string, so it
        /// stays usable after the buffer is released.
        /// </summary>
        public  nuint           iOrdinal;
        public  DBPARAMFLAGS    Flags;
        public  string?         Name;
        public  nuint           Size;
        public  DBTypeCode      DataTypeID;
        public  byte            bPrecision;
        public  byte            bScale;
        //
        public  TDBParamInfo()
        {
            //
            // --------
        }
    }

    // -------------------------------------------------------------------------
    // выделить память для DBPARAMINFO можно только из куч, создать при помощи
    // интерфейса ICommandWithParameters

    public  sealed  class   TDBParamInfo_Buffer : SafeHandle
    {
        private const   com_err_src_id  c_src_id = com_err_src_id.oledb__TDBParamInfo_Buffer;

        // -------------------------------------------------------------------------
        private readonly    IComApiProvider m_ComApiProvider;

        // -------------------------------------------------------------------------
        private nuint   m_cParams;
        /// <summary>
        /// The names buffer returned with the array; the record name pointers refer into it, and it
        /// is freed together with the array.
        /// </summary>
        private nint    m_pNames;
        //
        private TDBParamInfo_Buffer(IComApiProvider comApiProvider)
            : base (IntPtr.Zero, true)
        {
            // The provider is kept so that ReleaseHandle frees memory through the same COM API
            // context that created the call.
            m_ComApiProvider = comApiProvider;

            m_cParams = UIntPtrUtils.Zero;
            m_pNames = IntPtr.Zero;
            return;
        }
        /// <summary>
        /// On failure the catch disposes the partly built object and rethrows, so memory the call
        /// has already handed over is released.
        /// </summary>
        public static TDBParamInfo_Buffer   Create(t_com_call_ctx call_ctx, ICommandWithParameters pCommandWithParameters)
        {
            TDBParamInfo_Buffer result = default;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                result = new TDBParamInfo_Buffer(call_ctx.ComApiProvider);

                // The call sits in a finally block of a constrained region so that the count, the
                // array pointer and the names pointer are stored in the fields as one
                // uninterrupted step.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    pCommandWithParameters.GetParameterInfo(call_ctx, out result.m_cParams, out result.handle, out result.m_pNames);
                }
            }
            catch
            {
                DisposeUtils.Exec(result);
                throw;
            }
            //
            return  result;
        }

        /// <summary>
        /// Returns a new array on each call; an object with zero parameters gives an empty array.
        /// </summary>
        public TDBParamInfo[] GetValues()
        {
            TDBParamInfo[]?    result = null;
            var isSuccess = false;
            //
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference keeps ReleaseHandle from freeing the array while the loop reads
                // it; the finally block releases it only if it was taken.
                DangerousAddRef(ref isSuccess);
                //
                if (m_cParams == UIntPtrUtils.Zero)
                {
                    result = new TDBParamInfo[0];
                    return  result;
                }
                // A non-zero count with a null array raises E_FAIL carrying the count.
                if (handle == IntPtr.Zero)
                {
                    t_com_error err = new t_com_error(HResultCode.E_FAIL, c_src_id, com_err_msg_id.oledb__pib__null_ptr_to_param_buffer_1);
                    err.push(m_cParams);
                    err.raise();
                }
                // The count must fit in int because it sizes a managed array.
                if (UIntPtrUtils.CanConvertToInt32(m_cParams) == false)
                {
                    t_com_error err = new t_com_error(HResultCode.E_FAIL, c_src_id, com_err_msg_id.oledb__pib__number_of_params_is_too_large_1);
                    err.push(m_cParams);
                    err.raise();
                }
                // ----
                ulong   cParams = UIntPtrUtils.ToNumeric(m_cParams);
                // Records are read in the order the provider returned them; iOrdinal is copied
                // from each one and is not derived from the index.
                result = new TDBParamInfo[(int)cParams];
                //
                nint    ptr_DBPARAMINFO = handle;
                //
                for (ulong i = UIntPtrUtils.Zero; i != cParams; i++)
                {
                    if (i != 0)
                    {
                        ptr_DBPARAMINFO = MarshalHelper.MakePtr(ptr_DBPARAMINFO, DBStructProps.DBPARAMINFO.SizeOf);
                    }
                    //
                    TDBParamInfo    x = new TDBParamInfo();
                    x.Flags           = (DBPARAMFLAGS)MarshalHelper.ReadUInt32(ptr: ptr_DBPARAMINFO, offset: DBStructProps.DBPARAMINFO.OffsetOf__dwFlags);
                    x.iOrdinal        = DBMarshal.Read__DBORDINAL(ptr_DBPARAMINFO, DBStructProps.DBPARAMINFO.OffsetOf__iOrdinal);
                    // Reads the string that the record's pwszName points to, which lies in the
                    // separate names buffer.
                    x.Name            = MarshalHelper.ReadStringUnicodeByPtr(ptr: ptr_DBPARAMINFO, offset: DBStructProps.DBPARAMINFO.OffsetOf__pwszName);
                    x.Size            = DBMarshal.Read__DBLENGTH(ptr_DBPARAMINFO, DBStructProps.DBPARAMINFO.OffsetOf__ulParamSize);
                    x.DataTypeID      = (DBTypeCode)MarshalHelper.ReadUInt16(ptr: ptr_DBPARAMINFO, offset: DBStructProps.DBPARAMINFO.OffsetOf__wType);
                    x.bPrecision      = MarshalHelper.ReadUInt8(ptr: ptr_DBPARAMINFO, offset: DBStructProps.DBPARAMINFO.OffsetOf__bPrecision);
                    x.bScale          = MarshalHelper.ReadUInt8(ptr: ptr_DBPARAMINFO, offset: DBStructProps.DBPARAMINFO.OffsetOf__bScale); 
                    result[i] = x;
                }
                // ------
            }
            finally
            {
                if (isSuccess)
                {
                    DangerousRelease();
                }
            }
            return  result;
        }
        // -------------------------------------------------------------------------
        public  override    bool    IsInvalid => (m_cParams == UIntPtrUtils.Zero);

        /// <summary>
        /// IsInvalid is true when the count is zero, so SafeHandle only calls this method when a
        /// non-zero count was stored. Exchanging each field with zero means a second call finds
        /// nothing left to free.
        /// </summary>
        protected  override bool    ReleaseHandle()
        {
            nuint   cParams = InterlockedHelper.Exchange(ref m_cParams, UIntPtrUtils.Zero);
            //
            if (cParams != UIntPtrUtils.Zero)
            {
                nint    pBuffer = InterlockedHelper.Exchange(ref this.handle, IntPtr.Zero);
                //
                if (pBuffer != IntPtr.Zero)
                {
                    // Despite its name this is the number of DBPARAMINFO records, used as the loop
                    // counter.
                    ulong   count_of_bytes = UIntPtrUtils.ToNumeric(cParams);
                    //
                    ulong   counter = count_of_bytes;
                    nint    ptr_DBPARAMINFO = IntPtr.Zero;
                    //
                    for (; counter != 0u; counter--)
                    {
                        // On the first pass the cursor points at the first record's pTypeInfo
                        // field; after that it steps one record size, so it stays on the same
                        // field of each record.
                        if (counter == count_of_bytes)
                        {
                            ptr_DBPARAMINFO = MarshalHelper.MakePtr(pBuffer, DBStructProps.DBPARAMINFO.OffsetOf__pTypeInfo);
                        }
                        else
                        {
                            ptr_DBPARAMINFO = MarshalHelper.MakePtr(ptr_DBPARAMINFO, DBStructProps.DBPARAMINFO.SizeOf);
                        }
                        // -----------------------------
                        nint    pTypeInfo = MarshalHelper.DirectReadIntPtr(ptr_DBPARAMINFO);
                        // The field is cleared before the release, so no record keeps a pointer to
                        // an interface that has already been released.
                        if (pTypeInfo != IntPtr.Zero)
                        {
                            MarshalHelper.DirectWriteIntPtr(ptr_DBPARAMINFO, IntPtr.Zero);
                            Marshal.Release(pTypeInfo);
                        }
                        // -----------------------------
                    }
                    // The array is freed only after every type-info reference in it has been
                    // released.
                    m_ComApiProvider.CoTaskMemFree(pBuffer);
                }
                // ------
                nint    pNames = InterlockedHelper.Exchange(ref m_pNames, IntPtr.Zero);
                // The names buffer is freed only when a non-zero count was stored; with a zero
                // count the whole method does nothing.
                if (pNames != IntPtr.Zero)
                {
                    m_ComApiProvider.CoTaskMemFree(pNames);
                }
            }
            // Always reports success to SafeHandle.
            return  true;
        }
    } // class
}
