/*
 * Reads a column bound as a SAFEARRAY of unsigned 64-bit integers into a UInt64 .NET array held by
 * Core_DBValue__Array_UInt64. The inherited ReadFromBuffer checks status and length, then passes
 * the SAFEARRAY pointer from the row buffer to ReadFromBuffer_Value here. That method checks the
 * element type and size and lets the base build an Array of the same shape. It then locks the
 * SAFEARRAY data and copies the elements one by one, in the order the DimensionIterator visits the
 * indices.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.data.oledb.core.dbvalues;
using fendevio.data.oledb.structure;

using DB                        = fendevio.lib.oledb.DBMarshal;
using ColumnPart                = fendevio.lib.oledb.DBPART;
using tagReadFromBufferCtx      = fendevio.data.oledb.core.bind_services.BindService_ColumnGet.tagReadFromBufferCtx;

namespace fendevio.data.oledb.core.bind_services
{
    /// <summary>
    /// This is specialized oledb service for binding columns of unsigned 64-bit integer arrays.
    ///</summary>
    sealed class BindService_ColumnGet__ARRAY_UI8 : BindService_ColumnGet__ForSafeArray
    {
        /// <summary>
        /// A successful value in the row buffer is a single SAFEARRAY pointer, so cbMaxLen is the
        /// pointer size rather than any element count.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        //
        private const DBTypeCode c_BindTypeID_ARRAY_UI8
            = DBMarshal.DBTYPE_ARRAY | DBTypeCode.DBTYPE_UI8;
        private const VarTypeCode c_ElementVarTypeID_UI8
            = VarTypeCode.UI8;
        //
        private static readonly uint c_ElementSizeOf_UI8
            = DBStructProps.SizeOf__UI8;
        /// <summary>
        /// Element type for Array.CreateInstance, giving a UInt64 array with the SAFEARRAY's
        /// dimensions.
        /// </summary>
        private static readonly Type sm_ResultElementType_UInt64
            = Structure_TypeCache.TypeOf__System_UInt64;

        /// <summary>
        /// A singlton instance of this class.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_UI8 Instance
            = new BindService_ColumnGet__ARRAY_UI8();

        private BindService_ColumnGet__ARRAY_UI8()
        {
        }

        /// <summary>
        /// Requests value, length and status, all three of which the base ReadFromBuffer reads
        /// back.
        /// </summary>
        public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
        {
            return new Core_Binding(this)
                {
                    Part = ColumnPart.Value_and_Length_and_Status,
                    cbMaxLen = c_SizeOf_SafeArrayPtr,
                    Type = c_BindTypeID_ARRAY_UI8,
                };
        }

        public override Core_DBValue CreateDBValue()
        {
            return new Core_DBValue__Array_UInt64();
        }

        protected override void ReadFromBuffer_Value(
            tagReadFromBufferCtx Ctx,
            Core_ColumnInfo ColumnInfo,
            Core_Binding Binding,
            nint pSafeArray,
            Core_DBValue DBValue,
            out OleDbException outErrors)
        {
            // Ensure that this SafeArray is really contains UInt64's.
            VarTypeCode ElementVarType = default(VarTypeCode);
            outErrors = null;
            {
                HResultCode hr = SafeArrayUtils.GetElementType__NoThrow(
                    Ctx.ComApiProvider, pSafeArray, out ElementVarType);
                // An element type other than UI8 adds an error and ends the read, leaving DBValue
                // in its reset state.
                if (hr.ok()  &&  ElementVarType != c_ElementVarTypeID_UI8)
                {
                    Helper__ProcessError__UnexpectedSafeArrayElementVarType(
                        ref outErrors, ColumnInfo, Binding, ElementVarType, c_ElementVarTypeID_UI8);
                    return;
                }
            }

            // Ensure that this SafeArray is really contains UInt64's.
            {
                // The loop below advances a ulong pointer, so the SAFEARRAY's element size must
                // match the expected 64-bit size, or every later element would be read from the
                // wrong place.
                uint ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
                if (ElementSize != c_ElementSizeOf_UI8)
                {
                    Helper__ProcessError__WrongSafeArrayElementSize(
                        ref outErrors, ColumnInfo, Binding, ElementSize, c_ElementSizeOf_UI8);
                    return;
                }
            }

            // Create an array.
            Array array = Helper__CreateArray(ColumnInfo, Binding, pSafeArray,
                sm_ResultElementType_UInt64,
                ref outErrors);
            // A null array means Helper__CreateArray has already recorded why.
            if (array == null)
                return;

            // Gets the provided array with DimensionIterator.
            DimensionIterator iter = new DimensionIterator(array);
            // When the iterator is not Ok, no elements are copied and the default-filled array is
            // still stored.
            if (iter.Ok)
            {
                // Prepare to access the provided SafeArray.
                bool bAccess = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    IntPtr pData;
                    // bAccess becomes true only after the lock succeeds, which tells the finally
                    // block whether an unlock is owed.
                    Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, true, out pData, ref bAccess);
                    
                    int[] point = iter.Point;
                    unsafe
                    {
                        // Reads each element straight through the locked data pointer; the pointer
                        // is advanced only after iter.Next confirms another index, so the last
                        // element ends the loop without stepping past the data.
                        ulong* pElem = (ulong*)pData.ToPointer();
                        
                        for (; ; )
                        {
                            // SetValue takes an object, so each ulong is boxed before it is stored
                            // at the current index.
                            array.SetValue(*pElem, point);
                            if (!(iter.Next()))
                                break;
                            ++pElem;
                        }
                    }
                }
                finally
                {
                    if (bAccess)
                        Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
                }
            }

            // Finished.
            ((Core_DBValue__Array_UInt64)DBValue).SetArray(array);
        }

        protected override void Debug__CheckBinding(Core_Binding Binding)
        {
        }

        protected override void Debug__CheckDBValue(Core_DBValue DBValue)
        {
        }
    }
}
