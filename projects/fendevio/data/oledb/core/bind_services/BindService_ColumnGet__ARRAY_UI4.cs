/*
 * Reads a column bound as a SAFEARRAY of unsigned 32-bit integers into a UInt32 .NET array held by
 * Core_DBValue__Array_UInt32. The inherited ReadFromBuffer checks status and length, takes the
 * SAFEARRAY pointer from the row buffer and hands it to ReadFromBuffer_Value here. That method
 * checks the element type and size and lets the base build an Array with matching dimensions and
 * lower bounds. It then locks the SAFEARRAY data and copies the elements one by one, in the order
 * the DimensionIterator walks the indices.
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
    /// This is specialized oledb service for binding columns of unsigned 32-bit integer arrays.
    ///</summary>
    internal sealed class BindService_ColumnGet__ARRAY_UI4 : BindService_ColumnGet__ForSafeArray
    {
        /// <summary>
        /// The row buffer holds only a pointer to the SAFEARRAY, so the bound maximum length is the
        /// size of a pointer, not the size of the elements.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        //
        private const DBTypeCode c_BindTypeID_ARRAY_UI4
            = DBMarshal.DBTYPE_ARRAY | DBTypeCode.DBTYPE_UI4;
        private const VarTypeCode c_ElementVarTypeID_UI4
            = VarTypeCode.UI4;
        //
        private static readonly uint c_ElementSizeOf_UI4
            = DBStructProps.SizeOf__UI4;
        /// <summary>
        /// Element type passed to Array.CreateInstance, giving a UInt32 array of the same shape.
        /// </summary>
        private static readonly Type sm_ResultElementType_UInt32
            = Structure_TypeCache.TypeOf__System_UInt32;

        /// <summary>
        /// A singlton instance of this class.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_UI4 Instance
            = new BindService_ColumnGet__ARRAY_UI4();

        private BindService_ColumnGet__ARRAY_UI4()
        {
        }

        /// <summary>
        /// Binds value, length and status together because the base ReadFromBuffer reads all three.
        /// </summary>
        public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
        {
            return new Core_Binding(this)
                {
                    Part = ColumnPart.Value_and_Length_and_Status,
                    cbMaxLen = c_SizeOf_SafeArrayPtr,
                    Type = c_BindTypeID_ARRAY_UI4,
                };
        }

        public override Core_DBValue CreateDBValue()
        {
            return new Core_DBValue__Array_UInt32();
        }

        protected override void ReadFromBuffer_Value(
            tagReadFromBufferCtx Ctx,
            Core_ColumnInfo ColumnInfo,
            Core_Binding Binding,
            nint pSafeArray,
            Core_DBValue DBValue,
            out OleDbException outErrors)
        {
            // Ensure that this SafeArray is really contains UInt32's.
            VarTypeCode ElementVarType = default(VarTypeCode);
            outErrors = null;
            {
                HResultCode hr = SafeArrayUtils.GetElementType__NoThrow(
                    Ctx.ComApiProvider, pSafeArray, out ElementVarType);
                // When the reported element type is not UI4, an error is added and reading stops;
                // DBValue stays as the base ReadFromBuffer reset it.
                if (hr.ok()  &&  ElementVarType != c_ElementVarTypeID_UI4)
                {
                    Helper__ProcessError__UnexpectedSafeArrayElementVarType(
                        ref outErrors, ColumnInfo, Binding, ElementVarType, c_ElementVarTypeID_UI4);
                    return;
                }
            }

            // Ensure that this SafeArray is really contains UInt32's.
            {
                // The copy loop steps through memory by sizeof(uint), so any other element size
                // would misread every element after the first.
                uint ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
                if (ElementSize != c_ElementSizeOf_UI4)
                {
                    Helper__ProcessError__WrongSafeArrayElementSize(
                        ref outErrors, ColumnInfo, Binding, ElementSize, c_ElementSizeOf_UI4);
                    return;
                }
            }

            // Create an array.
            Array array = Helper__CreateArray(ColumnInfo, Binding, pSafeArray,
                sm_ResultElementType_UInt32,
                ref outErrors);
            // Helper__CreateArray has already appended an error when it returns null.
            if (array == null)
                return;

            // Gets the provided array with DimensionIterator.
            DimensionIterator iter = new DimensionIterator(array);
            // If the iterator is not Ok, the copy is skipped and the new array, still holding
            // default zeros, is stored as it is.
            if (iter.Ok)
            {
                // Prepare to access the provided SafeArray.
                bool bAccess = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    IntPtr pData;
                    // AccessData sets bAccess by ref once the data is locked, so the finally block
                    // unlocks only what was actually locked, even if an exception follows.
                    Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, true, out pData, ref bAccess);
                    
                    // The point array is read once; the loop relies on iter.Next updating this
                    // same index array for each following element.
                    int[] point = iter.Point;
                    unsafe
                    {
                        uint* pElem = (uint*)pData.ToPointer();
                        
                        // Writes the current element and then advances. The pointer moves only
                        // when another index follows, so it never reads past the last element.
                        for (; ; )
                        {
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
            ((Core_DBValue__Array_UInt32)DBValue).SetArray(array);
        }

        protected override void Debug__CheckBinding(Core_Binding Binding)
        {
        }

        protected override void Debug__CheckDBValue(Core_DBValue DBValue)
        {
        }
    }
}
