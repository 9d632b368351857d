/*
 * Sends an input parameter whose value is a UInt32 array as a SAFEARRAY of UI4 elements.
 * CreateBinding describes a slot with value, length and status, where the value is one SAFEARRAY
 * pointer. The inherited GetData calls CreateSafeArray__CER for a real array. That method checks
 * the count, creates a SAFEARRAY with the source's shape and locks it. It copies the elements in
 * iterator order, then unlocks the array. Any exception after creation destroys the partly filled
 * SAFEARRAY before it is rethrown.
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
    internal sealed class BindService_ParamIn__ArrayUInt32 : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance; the private constructor keeps it the only one, and the class stores
        /// nothing per call.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayUInt32 Instance = new BindService_ParamIn__ArrayUInt32();


        private const DBTypeCode c_BindTypeID_ARRAY_UI4 = DBTypeCode.ARRAY | DBTypeCode.UI4;
        private const DBTypeCode c_ElementTypeID_UI4 = DBTypeCode.UI4;
        private const VarTypeCode c_ElementVarTypeID_UI4 = VarTypeCode.UI4;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_UI4 = DBStructProps.SizeOf__UI4;

        private BindService_ParamIn__ArrayUInt32() { }



        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // cbMaxLen is one pointer's size because the slot holds the SAFEARRAY pointer, not the
            // elements; ARRAY combined with UI4 names the element type.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_UI4,
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The check happens before any allocation, so an array it rejects needs no cleanup.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_UI4, c_ElementSizeOf_UI4);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // CreateArrayEx sets lDestroyArray through the ref parameter, and that flag alone
                // tells the catch whether there is a SAFEARRAY to destroy.
                Core_SafeArrayUtils.CreateArrayEx(
                     Ctx.ComApiProvider
                    ,c_ElementVarTypeID_UI4
                    ,c_ElementSizeOf_UI4
                    ,sourceArray
                    ,out lpSafeArray_temp
                    ,ref lDestroyArray);

                // The loop body runs once before Next is asked, so a zero-element source has to be
                // kept out of it here.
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
                        // Each post-increment advances four bytes: a 2x3 source writes six UInt32
                        // values covering 24 bytes of the locked data.
                        UInt32* lpValue = (UInt32*)lpData.ToPointer();
                        while (true)
                        {
                            // The unboxing cast below needs exactly a boxed UInt32; an int, a long
                            // or null throws, and the catch destroys the SAFEARRAY.
                            object value = sourceArray.GetValue(lPoint);

                            *lpValue++ = (UInt32)value;

                            if (!lIterator.Next())
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The unlock pairs only with a lock that AccessData confirmed through the
                        // flag.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // The destroy applies only when a SAFEARRAY was created, and the bare throw keeps
                // the original exception and stack.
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
