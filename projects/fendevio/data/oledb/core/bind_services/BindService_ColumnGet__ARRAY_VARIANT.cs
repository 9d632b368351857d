/*
 * Reads a column bound as a SAFEARRAY of VARIANTs into an object .NET array held by
 * Core_DBValue__Array_Object. After the inherited ReadFromBuffer has checked status and length and
 * fetched the SAFEARRAY pointer, ReadFromBuffer_Value here checks the element type and size and
 * has the base build an Array of the same shape. It then locks the SAFEARRAY data and converts
 * each VARIANT to a .NET object in DimensionIterator order. Unlike the integer readers, this one
 * also reports a failure to query the element type.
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
    /// This is specialized oledb service for binding columns of VARIANT arrays.
    ///</summary>
    sealed class BindService_ColumnGet__ARRAY_VARIANT : BindService_ColumnGet__ForSafeArray
    {
        /// <summary>
        /// Only the SAFEARRAY pointer sits in the row buffer, so the bound length is a pointer's
        /// size.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        //
        private const DBTypeCode c_BindTypeID_ARRAY_VARIANT
            = DBMarshal.DBTYPE_ARRAY | DBTypeCode.DBTYPE_VARIANT;
        private const VarTypeCode c_ElementVarTypeID_VARIANT
            = VarTypeCode.VARIANT;
        //
        private static readonly uint c_ElementSizeOf_VARIANT
            = DBStructProps.VARIANT.SizeOf;
        /// <summary>
        /// Element type for the result array, so each converted VARIANT can be stored as an object.
        /// </summary>
        private static readonly Type sm_ResultElementType_Object
            = Structure_TypeCache.TypeOf__System_Object;

        /// <summary>
        /// A singlton instance of this class.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_VARIANT Instance
            = new BindService_ColumnGet__ARRAY_VARIANT();

        private BindService_ColumnGet__ARRAY_VARIANT()
        {
        }

        public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
        {
            return new Core_Binding(this)
                {
                    Part = ColumnPart.Value_and_Length_and_Status,
                    cbMaxLen = c_SizeOf_SafeArrayPtr,
                    Type = c_BindTypeID_ARRAY_VARIANT,
                };
        }

        public override Core_DBValue CreateDBValue()
        {
            return new Core_DBValue__Array_Object();
        }

        protected override void ReadFromBuffer_Value(
            tagReadFromBufferCtx Ctx,
            Core_ColumnInfo ColumnInfo,
            Core_Binding Binding,
            nint pSafeArray,
            Core_DBValue DBValue,
            out OleDbException outErrors)
        {
            // Ensure that this SafeArray is really contains VARIANT's.
            VarTypeCode ElementVarType = default(VarTypeCode);
            outErrors = null;
            {
                HResultCode hr = SafeArrayUtils.GetElementType__NoThrow(
                    Ctx.ComApiProvider, pSafeArray, out ElementVarType);
                // If the element type cannot be queried, the HRESULT from that call is reported
                // and nothing is read.
                if (hr.failed())
                {
                    Helper__ProcessError__CantGetSafeArrayElementVarType(
                        ref outErrors, ColumnInfo, Binding, hr);
                    return;
                }

                // Any element type other than VARIANT adds an error and leaves DBValue reset.
                if (ElementVarType != c_ElementVarTypeID_VARIANT)
                {
                    Helper__ProcessError__UnexpectedSafeArrayElementVarType(
                        ref outErrors, ColumnInfo, Binding, ElementVarType, c_ElementVarTypeID_VARIANT);
                    return;
                }
            }

            // Ensure that this SafeArray is really contains VARIANT's.
            {
                uint ElementSize = SafeArrayUtils.GetElementSize(pSafeArray);
                // The loop steps by c_ElementSizeOf_VARIANT bytes, so the SAFEARRAY's own element
                // size must match, or the reads would drift out of step with the real elements.
                if (ElementSize != c_ElementSizeOf_VARIANT)
                {
                    Helper__ProcessError__WrongSafeArrayElementSize(
                        ref outErrors, ColumnInfo, Binding, ElementSize, c_ElementSizeOf_VARIANT);
                    return;
                }
            }

            // Create an array.
            Array array = Helper__CreateArray(ColumnInfo, Binding, pSafeArray,
                sm_ResultElementType_Object,
                ref outErrors);
            // A null array means Helper__CreateArray has already appended the error.
            if (array == null)
                return;

            // Gets the provided array with DimensionIterator.
            DimensionIterator iter = new DimensionIterator(array);
            // When the iterator is not Ok, the array is stored without any elements copied.
            if (iter.Ok)
            {
                // Prepare to access the provided SafeArray.
                bool bAccess = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    IntPtr pData;
                    // bAccess is set by ref once the data is locked, so the finally block unlocks
                    // only after a successful lock.
                    Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, true, out pData, ref bAccess);
                    
                    int[] point = iter.Point;
                    unsafe
                    {
                        // A byte pointer is used so the loop can advance by the VARIANT size
                        // measured at run time rather than by a fixed C# type size.
                        byte* pElem = (byte*)pData.ToPointer();
                        
                        for (; ; )
                        {
                            {
                                // Each VARIANT is converted in place from the locked data into a
                                // .NET object before the array is unlocked.
                                object value = MarshalHelper.DirectReadVariant(new IntPtr(pElem));
                                array.SetValue(value, point);
                            }
                            if (!(iter.Next()))
                                break;
                            // Advances only after iter.Next confirms another index, so the pointer
                            // never moves past the last VARIANT.
                            pElem += c_ElementSizeOf_VARIANT;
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
            ((Core_DBValue__Array_Object)DBValue).SetArray(array);
        }

        protected override void Debug__CheckBinding(Core_Binding Binding)
        {
        }

        protected override void Debug__CheckDBValue(Core_DBValue DBValue)
        {
        }
    }
}
