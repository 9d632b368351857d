/*
 * Implements the shared reading path for columns bound as a SAFEARRAY pointer. ReadFromBuffer
 * resets the value and reads status and length from the row buffer. It then takes the SAFEARRAY
 * pointer and passes it to the derived ReadFromBuffer_Value, which checks element type and size
 * and fills the value. Helper__CreateArray turns the SAFEARRAY's bounds into a .NET Array, and
 * ReleaseData later destroys the SAFEARRAY left in the buffer and clears its slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using fendevio.lib.ole_auto;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.data.oledb.core.dbvalues;

using DB = fendevio.lib.oledb.DBMarshal;

using tagReadFromBufferCtx = fendevio.data.oledb.core.bind_services.BindService_ColumnGet.tagReadFromBufferCtx;

namespace fendevio.data.oledb.core.bind_services
{
    /// <summary>
    /// Covers a reading of column content values, binded as SAFEARRAY.
    /// </summary>
    internal abstract class BindService_ColumnGet__ForSafeArray : BindService_ColumnGet
    {
        /// <summary>
        /// A successful value is exactly one pointer to the SAFEARRAY. ReadFromBuffer reports any
        /// other length as an error, and ReleaseData then leaves the slot alone.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Implemented per element type and called only with a non-null SAFEARRAY pointer. The
        /// implementation must assign outErrors, leaving it null on success.
        /// </summary>
        protected abstract void ReadFromBuffer_Value(
            tagReadFromBufferCtx            Ctx,
            Core_ColumnInfo                 ColumnInfo,
            Core_Binding                    Binding,
            nint                            pSafeArray,
            Core_DBValue                    DBValue,
            out OleDbException              outErrors);

        public override void ReadFromBuffer(
            tagReadFromBufferCtx            Ctx,
            Core_ColumnInfo                 ColumnInfo,
            Core_Binding                    Binding,
            nint                            pData,
            Core_DBValue                    DBValue,
            out DBSTATUS                    outStatus,
            out OleDbException              outErrors)
        {
            // Resets first so that a null column or any early return leaves an empty value rather
            // than the previous row's data.
            DBValue.Reset();
            
            outStatus = DB.Read__DBSTATUS(pData, Binding.obStatus);
            outErrors = null;
            // A null column is a normal result: S_ISNULL is returned with no error.
            if (outStatus == DBSTATUS.S_ISNULL)
                return;
            if (outStatus == DBSTATUS.S_OK)
            {
                nuint DataLength = DB.Read__DBLENGTH(pData, Binding.obLength);
                // With S_OK the length must equal the pointer size; any other length is reported
                // and the value stays empty.
                if (DataLength != c_SizeOf_SafeArrayPtr)
                {
                    Helper__ProcessWrongColumnBindingLength(ref outErrors, ColumnInfo, Binding, DataLength);
                    return;
                }
                nint pSafeArray = MarshalHelper.ReadIntPtr(pData, Binding.obValue);
                // An S_OK status with a null SAFEARRAY pointer is reported as an error rather than
                // read as an empty array.
                if (pSafeArray == IntPtr.Zero)
                {
                    Helper__ProcessError__GetNullPtrToSafeArray(ref outErrors, ColumnInfo, Binding);
                    return;
                }
                ReadFromBuffer_Value(Ctx, ColumnInfo, Binding, pSafeArray, DBValue, out outErrors);
                return;
            }
            // Any status other than S_OK or S_ISNULL becomes a status error, while outStatus still
            // carries the raw status to the caller.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);
        }

        /// <summary>
        /// Frees the SAFEARRAY the provider wrote into the row buffer. It acts only in the case
        /// where ReadFromBuffer would find a pointer: status S_OK and a pointer-sized length.
        /// </summary>
        public override void ReleaseData(
            BindService.tagReleaseDataCtx   Ctx,
            Core_Binding                    Binding,
            nint                            pData)
        {
            DBSTATUS                        s = DB.Read__DBSTATUS(pData, Binding.obStatus);
            if (s != DBSTATUS.S_OK)
                return;

            nuint DataLength = DB.Read__DBLENGTH(pData, Binding.obLength);
            if (DataLength != c_SizeOf_SafeArrayPtr)
                return;
            
            nint pPtrSafeArray = MarshalHelper.MakePtr(pData, Binding.obValue);
            nint pSafeArray = MarshalHelper.DirectReadIntPtr(pPtrSafeArray);
            if (pSafeArray != IntPtr.Zero)
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // The work sits in the finally block, which a thread abort cannot cut short, so
                // clearing the slot and destroying the array are not split apart.
                try
                {
                    // The next statement must be executed atomically.
                }
                finally
                {
                    // Zeroes the slot before destroying the array, so a second ReleaseData on the
                    // same buffer finds a null pointer and does nothing rather than destroying the
                    // array twice.
                    MarshalHelper.DirectWriteIntPtr(pPtrSafeArray, IntPtr.Zero);
                    Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, pSafeArray);
                }
            }
        }

        /// <summary>
        /// Builds an empty .NET Array with the SAFEARRAY's dimension count, lengths and lower
        /// bounds, read directly from the SAFEARRAY descriptor in memory. It returns null after
        /// appending an error when there are no dimensions or a dimension exceeds Int32 limits.
        /// </summary>
        protected static unsafe Array Helper__CreateArray(
            Core_ColumnInfo         ColumnInfo,
            Core_Binding            Binding,
            nint                    pSafeArray,
            Type                    elementType,
            ref OleDbException      Errors)
        {
            byte* pRaw = (byte*)pSafeArray;

            // Gets and validates the dimension count.
            uint nDim = SafeArrayUtils.GetDim(pSafeArray);
            // A SAFEARRAY with zero dimensions cannot become a .NET Array.
            if (nDim < 1)
            {
                Helper__ProcessError__GetSafeArrayWithWrongDimCount(
                    ref Errors, ColumnInfo, Binding, nDim);
                return null;
            }

            // Makes a volume descriptor needed to create a typed array.
            int[] lengths = new int[nDim];
            int[] lowerBounds = new int[nDim];
            {
                byte* pRawBounds = pRaw + ComStructProps.SAFEARRAY.OffsetOf__rgsabound;
                // A SAFEARRAY stores its bounds with the last dimension first, so iDim counts down
                // while the bound entries are read forward. For entries {lLbound 0, cElements 3}
                // then {lLbound 1, cElements 2}, the lengths become [2, 3] and the lower bounds
                // [1, 0].
                uint iDim = nDim;
                for (uint n = NumericLimits.GetZeroValue(nDim); n < nDim; ++n)
                {
                    --iDim;

                    int lBound = *(int*)(pRawBounds + ComStructProps.SAFEARRAYBOUND.OffsetOf__lLbound);
                    uint cElements = *(uint*)(pRawBounds + ComStructProps.SAFEARRAYBOUND.OffsetOf__cElements);

                    // Ensures that 'Int32' has enough capacity to store 'cElements'.
                    ulong cElementsMax = int.MaxValue; //this is fair... because .NET 'Array' limit is 32 because 'Array' storage is limited with this size
                    // cElements is unsigned, so a count above int.MaxValue would turn negative in
                    // the int cast below.
                    if (cElementsMax < cElements)
                    {
                        Helper__ProcessError__SafeArrayDimSizeTooLarge(ref Errors, ColumnInfo, Binding, iDim, lBound, cElements);
                        return null;
                    }

                    // Ensures that 'Int32' has enough capacity to store
                    // an upper bound = (lowerBound + Length).
                    // 'Array' provides an '.GetUpperBound()' only, and it's type is 'Int32'.
                    if ((0 < lBound) && (cElements > (int.MaxValue - (ulong)lBound)))
                    {
                        // Rejects dimensions whose upper bound would pass int.MaxValue. With
                        // lBound 10 and cElements int.MaxValue - 5, cElements exceeds int.MaxValue
                        // - 10. A lower bound of zero or less skips this test, because the upper
                        // bound then cannot exceed int.MaxValue.
                        Helper__ProcessError__SafeArrayDimSizeTooLarge(ref Errors, ColumnInfo, Binding, iDim, lBound, cElements);
                        return null;
                    }
                    

                    lowerBounds[iDim] = lBound;
                    lengths[iDim] = (int)cElements;

                    pRawBounds += ComStructProps.SAFEARRAYBOUND.SizeOf;
                }
            }

            // Finished.
            return Array.CreateInstance(elementType, lengths, lowerBounds);
        }

        /// <summary>
        /// Unlike the other helpers, this one uses the HRESULT of the failed call as the error code
        /// instead of E_FAIL.
        /// </summary>
        protected static void Helper__ProcessError__CantGetSafeArrayElementVarType(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            HResultCode         ErrCode)
        {
            OleDbException e = new OleDbException(
                ErrCode,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__cant_get_element_var_type_3);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Arguments are ordinal, column name, binding type and the element VarType.
        /// </summary>
        protected static void Helper__ProcessError__GetTypedSafeArray(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            VarTypeCode         ElementVarType)
        {
            OleDbException      e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__get_typed_safearray_4);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
             .push(ElementVarType)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Arguments are ordinal, column name, binding type, the element type found, then the type
        /// expected.
        /// </summary>
        protected static void Helper__ProcessError__UnexpectedSafeArrayElementVarType(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            VarTypeCode         ElementVarType,
            VarTypeCode         ExpectedElementVarType)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__unexpected_element_var_type_5);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
             .push(ElementVarType)
             .push(ExpectedElementVarType)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Arguments are ordinal, column name, binding type, the actual element size, then the
        /// expected size.
        /// </summary>
        protected static void Helper__ProcessError__WrongSafeArrayElementSize(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            uint                ElementSize,
            uint                ExpectedElementSize)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__wrong_element_size_5);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
             .push(ElementSize)
             .push(ExpectedElementSize)
                ;

            OleDbException.Append(ref Errors, e);
        }

        private static void Helper__ProcessError__GetNullPtrToSafeArray(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__get_null_ptr_to_safearray_3);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Pushes the dimension count that was read, so the message shows the value that was
        /// refused.
        /// </summary>
        private static void Helper__ProcessError__GetSafeArrayWithWrongDimCount(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            uint                nDim)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__get_safearray_with_wrong_dim_count_4);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(Binding.Type)
             .push(nDim)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Carries the dimension index, lower bound and length instead of the binding type. iDim is
        /// the .NET dimension index after the reversal in Helper__CreateArray.
        /// </summary>
        private static void Helper__ProcessError__SafeArrayDimSizeTooLarge(
            ref OleDbException  Errors,
            Core_ColumnInfo     ColumnInfo,
            Core_Binding        Binding,
            uint                iDim,
            int                 lowerBound,
            uint                dimensionLength)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__array__safearray_dim_size_is_too_large_5);
            e.push(Binding.iOrdinal)
             .push(ColumnInfo.m_Name)
             .push(iDim)
             .push(lowerBound)
             .push(dimensionLength)
                ;

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// These DEBUG-only hooks are empty here, and derived services may override them.
        /// </summary>
        [Conditional("DEBUG")]
        protected virtual void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
        {
        }

        [Conditional("DEBUG")]
        protected virtual void Debug__CheckBinding(Core_Binding Binding)
        {
        }

        [Conditional("DEBUG")]
        protected virtual void Debug__CheckDBValue(Core_DBValue DBValue)
        {
        }
    }
}
