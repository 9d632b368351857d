/*
 * Sends an input parameter whose value is a UInt64 array as a SAFEARRAY of UI8 elements.
 * CreateBinding sets up a slot with value, length and status, where the value is a single
 * SAFEARRAY pointer. The inherited GetData calls CreateSafeArray__CER for a real array. That
 * method validates the count, creates a SAFEARRAY shaped like the source and locks its data. It
 * copies each element in iterator order, then unlocks the array. An exception after creation
 * destroys the SAFEARRAY and is rethrown.
 */
using System;
using System.Security;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using fendevio.lib;
using fendevio.lib.oledb;
using fendevio.lib.structure;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.interop;
    using fendevio.lib.ole_auto;
    using fendevio.lib.com;
    using fendevio.lib.oledb.native_obj;
    using fendevio.lib.oledb.native;

    //
    //===========================================================================
    //
    internal sealed class BindService_ParamIn__ArrayUInt64 : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance. The constructor is private, and the class has no fields that change per
        /// call.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayUInt64 Instance = new BindService_ParamIn__ArrayUInt64();


        private const DBTypeCode c_BindTypeID_ARRAY_UI8 = DBTypeCode.ARRAY | DBTypeCode.UI8;
        private const DBTypeCode c_ElementTypeID_UI8 = DBTypeCode.UI8;
        private const VarTypeCode c_ElementVarTypeID_UI8 = VarTypeCode.UI8;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_UI8 = DBStructProps.SizeOf__UI8;

        private BindService_ParamIn__ArrayUInt64() { }


        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The slot holds one SAFEARRAY pointer, so cbMaxLen is a pointer's size no matter how
            // large the array is; ARRAY combined with UI8 sets the element type.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_UI8,
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The count is checked before allocation, so an array rejected here has nothing to
            // free.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_UI8, c_ElementSizeOf_UI8);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_UI8, c_ElementSizeOf_UI8, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The copy loop handles one element before it tests Next, so a zero-element source
                // must not enter it.
                if (lElementCount != UIntPtr.Zero)
                {
                    DimensionIterator lIterator = new DimensionIterator(sourceArray);
                    bool lUnaccessData = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        IntPtr lpData;
                        Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, lpSafeArray_temp, true, out lpData, ref lUnaccessData);

                        //
                        //
                        //
                        int[] lPoint = lIterator.Point;
                        // Each post-increment moves eight bytes: four elements fill 32 bytes of
                        // the locked data.
                        UInt64* lpValue = (UInt64*)lpData.ToPointer();
                        while (true)
                        {
                            // The unboxing cast below requires a boxed UInt64; a long, an int or
                            // null throws, and the catch destroys the SAFEARRAY.
                            object value = sourceArray.GetValue(lPoint);

                            *lpValue++ = (UInt64)value;

                            if (!lIterator.Next())
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The unlock happens only when AccessData set the flag, so it always
                        // matches a real lock.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // Only a SAFEARRAY that CreateArrayEx reported as created is destroyed, and then
                // the exception is rethrown.
                if (lDestroyArray)
                {
                    Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                }
                throw;
            }
            return lpSafeArray_temp;
        }
    }
}
