/*
 * Sends an input parameter whose value is a string array as a SAFEARRAY of BSTR elements.
 * CreateBinding marks the buffer slot as holding one SAFEARRAY pointer. The inherited GetData
 * calls CreateSafeArray__CER for a real array. That method checks the count, creates a SAFEARRAY
 * shaped like the source, locks it and stores one newly allocated BSTR per element in iterator
 * order. It then unlocks the array. Each BSTR is allocated and stored inside a constrained finally
 * block, so every allocated string lands in its slot. If anything throws after creation, the
 * SAFEARRAY is destroyed and the exception is rethrown.
 */
using System;
using System.Security;
using fendevio.lib.oledb;
using System.Data;
using fendevio.lib.interop;
using fendevio.lib.oledb.native;
using fendevio.lib.oledb.native_obj;
using fendevio.lib.structure;
using fendevio.lib.ole_auto;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using fendevio.lib.com;


namespace fendevio.data.oledb.core.bind_services
{
    //
    //===========================================================================
    //
    internal sealed class BindService_ParamIn__ArrayString : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance behind a private constructor; the class holds no instance state.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayString Instance = new BindService_ParamIn__ArrayString();


        private const DBTypeCode c_BindTypeID_ARRAY_BSTR = DBTypeCode.ARRAY | DBTypeCode.BSTR;
        private const DBTypeCode c_ElementTypeID_BSTR = DBTypeCode.BSTR;
        private const VarTypeCode c_ElementVarTypeID_BSTR = VarTypeCode.BSTR;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_BSTR = DBStructProps.SizeOf__BSTR;

        private BindService_ParamIn__ArrayString() { }


        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // The slot holds a pointer to a SAFEARRAY whose elements are BSTR pointers, so
            // cbMaxLen is one pointer's size regardless of string lengths.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_BSTR
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The count is validated before any allocation, so a rejected array leaves nothing to
            // free.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_BSTR, c_ElementSizeOf_BSTR);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_BSTR, c_ElementSizeOf_BSTR, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The loop stores before it calls Next, so an empty source would still try one
                // element; this guard skips the loop for zero elements.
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
                        // Each slot holds one BSTR pointer, so the pointer steps one pointer-width
                        // per element: a three-string vector fills three consecutive slots.
                        void** lpValue = (void**)lpData.ToPointer();
                        while (true)
                        {
                            // The string cast below throws for a non-string element, and the catch
                            // then destroys the SAFEARRAY. A null element reaches AllocBStr as
                            // null.
                            object value = sourceArray.GetValue(lPoint);

                            // Allocation and the store into the slot share one finally block of an
                            // empty try in a constrained region. A thread abort therefore cannot
                            // fall between them and leave a BSTR that is in no slot.
                            PrepareConstrainedRegions();
                            try { }
                            finally { *lpValue = BStrUtils.AllocBStr(Ctx.ComApiProvider, (string)value).ToPointer(); }

                            if (!lIterator.Next())
                            {
                                break;
                            }
                            // The advance happens only after Next confirms another element, so the
                            // pointer never steps past the last slot.
                            lpValue++;
                        }
                    }
                    finally
                    {
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // Every BSTR allocated so far is already in its slot, so the catch deals only with
                // the SAFEARRAY, and only if CreateArrayEx flagged it as created.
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
