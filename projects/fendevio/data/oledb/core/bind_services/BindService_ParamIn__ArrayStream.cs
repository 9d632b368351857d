/*
 * Sends an input parameter whose value is an array of Stream objects as a SAFEARRAY of IUnknown
 * pointers. Each non-null Stream is wrapped in its own sequential-stream object. CreateBinding
 * marks the slot as one SAFEARRAY pointer and adds a binding object that names ISequentialStream
 * as the element interface. The inherited GetData calls CreateSafeArray__CER. That method creates
 * a SAFEARRAY shaped like the source, locks it, writes one interface pointer per element in
 * iterator order and unlocks it. If an exception is thrown after creation, the SAFEARRAY is
 * destroyed and the exception is rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Data;
using fendevio.lib.oledb.native;
using ISequentialStream = fendevio.lib.oledb.native.ISequentialStream;
using fendevio.lib.oledb.native_obj;

using System.Security;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.lib;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.ole_auto;

    //
    //===========================================================================
    //
    internal sealed class BindService_ParamIn__ArrayStream : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance. The constructor is private, so bindings of this kind all refer to this
        /// object, which has no per-call fields.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayStream Instance = new BindService_ParamIn__ArrayStream();


        private const DBTypeCode c_BindTypeID_ARRAY_IUNKNOWN = DBTypeCode.ARRAY | DBTypeCode.IUNKNOWN;
        private const DBTypeCode c_ElementTypeID_IUNKNOWN = DBTypeCode.IUNKNOWN;
        private const VarTypeCode c_ElementVarTypeID_IUNKNOWN = VarTypeCode.IUNKNOWN;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_IUNKNOWN = DBStructProps.SizeOf__Ptr;

        private BindService_ParamIn__ArrayStream() { }

        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // ARRAY combined with IUNKNOWN makes each element an interface pointer. BindObject
            // names ISequentialStream as that interface, while cbMaxLen still covers only the one
            // SAFEARRAY pointer held in the slot.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_IUNKNOWN,
                BindObject = new TDBBindingObject(0, StdOleDbIID.IID_ISequentialStream),
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The count is checked before any allocation, so an array that is rejected here needs
            // no cleanup.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_IUNKNOWN, c_ElementSizeOf_IUNKNOWN);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_IUNKNOWN, c_ElementSizeOf_IUNKNOWN, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The loop writes one slot before it tests Next, so a zero-element array must not
                // enter it at all.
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
                        // A byte pointer lets the code step by c_ElementSizeOf_IUNKNOWN, one
                        // pointer's size. It steps only after Next succeeds, so it never moves
                        // past the last slot: three elements give two steps.
                        byte* lpValue = (byte*)lpData.ToPointer();
                        while (true)
                        {
                            object value = sourceArray.GetValue(lPoint);

                            ISequentialStream lIStream = null;
                            // A null element leaves lIStream null, and null is passed to the
                            // writer for that slot. A non-null element that is not a Stream fails
                            // the cast below, and the catch destroys the SAFEARRAY.
                            if (value != null)
                            {
                                Stream lStream = (Stream)value;

                                // The slot receives a wrapper created through the same COM
                                // provider that created the SAFEARRAY, not the managed Stream
                                // itself.
                                lIStream = TSequentialStream.Create(Ctx.ComApiProvider, lStream, 65536);
                            }

                            // The write goes through an address built from the byte pointer rather
                            // than through typed indexing, because slots are addressed by byte
                            // offset here.
                            DBMarshal.AlignMemory__DirectWriteIUnknown(new IntPtr(lpValue), lIStream);

                            if (!lIterator.Next())
                            {
                                break;
                            }
                            lpValue += c_ElementSizeOf_IUNKNOWN;
                        }
                    }
                    finally
                    {
                        // The unlock runs only when AccessData set the flag, so the unlock always
                        // pairs with a lock that actually happened.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // The destroy runs only when CreateArrayEx reported a created SAFEARRAY; the
                // original exception is then rethrown.
                if (lDestroyArray)
                {
                    Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                }
                throw;
            }
            return lpSafeArray_temp;
        }

        #region CheckInArrayValue
        //
        // Проверить корректность отправляемых данных.
        //
        [Conditional("DEBUG")]
        private static void Debug__CheckInArrayValue(Core_ParameterData ParameterData)
        {
        }
        #endregion // CheckInArrayValue
    }
}
