/*
 * Sends an input parameter whose value is a UInt16 array as a SAFEARRAY of UI2 elements.
 * CreateBinding marks the buffer slot as one SAFEARRAY pointer plus length and status. The
 * inherited GetData calls CreateSafeArray__CER for a real array. That method validates the count,
 * creates a SAFEARRAY shaped like the source and locks it. It copies every element in iterator
 * order, then unlocks the array. If any step after creation throws, the partial SAFEARRAY is
 * destroyed and the exception is rethrown.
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
    internal sealed class BindService_ParamIn__ArrayUInt16 : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance. The private constructor prevents other instances, and the class has no
        /// per-call fields.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayUInt16 Instance = new BindService_ParamIn__ArrayUInt16();


        private const DBTypeCode c_BindTypeID_ARRAY_UI2 = DBTypeCode.ARRAY | DBTypeCode.UI2;
        private const DBTypeCode c_ElementTypeID_UI2 = DBTypeCode.UI2;
        private const VarTypeCode c_ElementVarTypeID_UI2 = VarTypeCode.UI2;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_UI2 = DBStructProps.SizeOf__UI2;

        private BindService_ParamIn__ArrayUInt16() { }



        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The slot stores only the SAFEARRAY pointer, so cbMaxLen is one pointer's size; ARRAY
            // combined with UI2 declares the element type of the pointed-to array.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_UI2,
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // Because this runs before allocation, an array it rejects leaves nothing to clean up.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_UI2, c_ElementSizeOf_UI2);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The flag passed by ref is what the catch below reads to decide whether a created
                // SAFEARRAY must be destroyed.
                Core_SafeArrayUtils.CreateArrayEx(
                     Ctx.ComApiProvider
                    ,c_ElementVarTypeID_UI2
                    ,c_ElementSizeOf_UI2
                    ,sourceArray
                    ,out lpSafeArray_temp
                    ,ref lDestroyArray);

                // The loop writes an element before it calls Next, so a zero-element source must
                // skip it entirely.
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
                        // Each post-increment moves two bytes: a 3x4 source writes twelve UInt16
                        // values across 24 bytes.
                        UInt16* lpValue = (UInt16*)lpData.ToPointer();
                        while (true)
                        {
                            // The unboxing cast below accepts only a boxed UInt16; an int, a short
                            // or null throws, and the catch destroys the SAFEARRAY.
                            object value = sourceArray.GetValue(lPoint);

                            *lpValue++ = (UInt16)value;

                            if (!lIterator.Next())
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The unlock runs only when AccessData reported a lock, so it never pairs
                        // with a lock that failed.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // Only a SAFEARRAY reported as created is destroyed, and the original exception
                // then propagates.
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
