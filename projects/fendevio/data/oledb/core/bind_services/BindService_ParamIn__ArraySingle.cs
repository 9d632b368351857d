/*
 * Sends an input parameter whose value is a float array as a SAFEARRAY of R4 elements.
 * CreateBinding describes a buffer slot that holds only the SAFEARRAY pointer plus length and
 * status. For a real array, the inherited GetData calls CreateSafeArray__CER. That method checks
 * the element count, creates a SAFEARRAY shaped like the source, locks its data and copies the
 * elements in iterator order, then unlocks it. If anything throws after creation, the partly
 * filled SAFEARRAY is destroyed before the exception goes on.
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
    internal sealed class BindService_ParamIn__ArraySingle : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance. The constructor is private and the class keeps no instance fields, so
        /// every binding of this kind points at this one object.
        /// </summary>
        public static readonly BindService_ParamIn__ArraySingle Instance = new BindService_ParamIn__ArraySingle();


        private const DBTypeCode c_BindTypeID_ARRAY_R4 = DBTypeCode.ARRAY | DBTypeCode.R4;
        private const DBTypeCode c_ElementTypeID_R4 = DBTypeCode.R4;
        private const VarTypeCode c_ElementVarTypeID_R4 = VarTypeCode.R4;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_R4 = DBStructProps.SizeOf__R4;

        private BindService_ParamIn__ArraySingle() { }


        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The slot carries a pointer, not the elements, so cbMaxLen is one pointer's size
            // whatever the array length; ARRAY combined with R4 declares the pointed-to
            // SAFEARRAY's element type.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_R4,
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // Runs before anything is allocated, so an array it rejects leaves nothing to clean
            // up; the count it returns only decides whether the copy loop runs.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_R4, c_ElementSizeOf_R4);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_R4, c_ElementSizeOf_R4, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The loop below reads and writes before it asks Next, so it always handles at
                // least one element; an empty source must skip it entirely.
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
                        // The post-increment moves one float, four bytes, per element: a 2x3
                        // source writes six floats covering 24 bytes of the locked data.
                        float* lpValue = (float*)lpData.ToPointer();
                        while (true)
                        {
                            // The unboxing cast below succeeds only for a boxed float; a double,
                            // an int or a null element throws, and the outer catch then destroys
                            // the SAFEARRAY.
                            object value = sourceArray.GetValue(lPoint);

                            *lpValue++ = (float)value;

                            if (!lIterator.Next())
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The lock is released only if AccessData reported taking it, so a failure
                        // inside AccessData does not trigger an unmatched unlock.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // Only a SAFEARRAY that CreateArrayEx flagged as created is destroyed; the bare
                // throw then rethrows the original exception unchanged.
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
