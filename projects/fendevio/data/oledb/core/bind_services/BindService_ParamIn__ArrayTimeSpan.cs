/*
 * Sends an input parameter whose value is a TimeSpan array as a SAFEARRAY of DBTIME2 structures.
 * CreateBinding marks the slot as one SAFEARRAY pointer, with ARRAY combined with DBTIME2 as its
 * type. The inherited GetData calls CreateSafeArray__CER. That method checks the count, creates
 * the SAFEARRAY from the element size alone and locks it. It converts each TimeSpan to a
 * tagDBTIME2 and writes it in iterator order, then unlocks the array. If anything throws after
 * creation, the SAFEARRAY is destroyed and the exception is rethrown.
 */
using System;
using System.Security;
using System.IO;
using fendevio.lib.ole_auto;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using System.Data;

namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib;
    using fendevio.lib.interop;
    using fendevio.lib.oledb.native;
    using fendevio.lib.structure;
    using fendevio.lib.oledb;
    

    //
    //===========================================================================
    //
    internal sealed class BindService_ParamIn__ArrayTimeSpan : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance behind a private constructor; the class keeps no instance state.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayTimeSpan Instance = new BindService_ParamIn__ArrayTimeSpan();


        private const DBTypeCode c_BindTypeID_ARRAY_DBTIME2 = DBTypeCode.ARRAY | DBTypeCode.DBTIME2;
        private const DBTypeCode c_ElementTypeID_DBTIME2 = DBTypeCode.DBTIME2;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        /// <summary>
        /// The element stride comes from the DBTIME2 structure size, which is used both to size the
        /// SAFEARRAY and to step between elements.
        /// </summary>
        private static readonly uint c_ElementSizeOf_DBTIME2 = DBStructProps.DBTIME2.SizeOf;

        private BindService_ParamIn__ArrayTimeSpan() { }

        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // Only the SAFEARRAY pointer lives in the slot, so cbMaxLen is one pointer's size
            // however many time values the array carries.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_DBTIME2,
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The count is validated before any allocation, so a rejected array leaves nothing to
            // release.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_DBTIME2, c_ElementSizeOf_DBTIME2);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Unlike the other element types, no VarTypeCode is passed here. CreateArray takes
                // only the element size, so the SAFEARRAY is built from DBTIME2's size and the
                // source shape.
                Core_SafeArrayUtils.CreateArray(Ctx.ComApiProvider, c_ElementSizeOf_DBTIME2, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The loop converts one element before it tests Next, so a zero-element source
                // must skip it.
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
                        byte* lpValue = (byte*)lpData.ToPointer();
                        while (true)
                        {
                            // The unboxing cast needs a boxed TimeSpan; a null or any other type
                            // throws, and the catch destroys the SAFEARRAY.
                            tagDBTIME2 lValue = tagDBTIME2.Create((TimeSpan)sourceArray.GetValue(lPoint));
                            
                            // The structure is written through a byte address rather than a typed
                            // pointer, so each element lands at its byte offset.
                            DBMarshal.AlignMemory__DirectWriteDBTime2(new IntPtr(lpValue), lValue);

                            if (!lIterator.Next())
                            {
                                break;
                            }
                            // The pointer steps by the DBTIME2 size only after Next succeeds: two
                            // elements give one step of c_ElementSizeOf_DBTIME2 bytes.
                            lpValue += c_ElementSizeOf_DBTIME2;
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
                // The cleanup applies only to a SAFEARRAY that CreateArray flagged as created, and
                // the exception is then rethrown unchanged.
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
