/*
 * Sends an input parameter whose value is an array of TextReader objects as a SAFEARRAY of
 * IUnknown pointers. Each non-null reader is wrapped in a wide-character sequential-stream object.
 * CreateBinding marks the slot as one SAFEARRAY pointer and attaches a binding object that names
 * that wide-character stream interface for the elements. The inherited GetData calls
 * CreateSafeArray__CER. That method creates a SAFEARRAY shaped like the source, locks it and
 * writes one interface pointer per element in iterator order, then unlocks it. If anything throws
 * after creation, the SAFEARRAY is destroyed and the exception is rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Data;
using fendevio.lib.interop;

using System.Security;
using fendevio.lib.oledb.native_obj;
using fendevio.lib.oledb.native;
using IBP_ISequentialStream_WideChar = fendevio.lib.oledb.native.IBP_ISequentialStream_WideChar;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.ole_auto;

    //
    //
    //========================================================================
    //
    internal sealed class BindService_ParamIn__ArrayTextReader : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Shared instance. The constructor is private and the class carries no per-call fields, so
        /// one object serves every binding of this kind.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayTextReader Instance = new BindService_ParamIn__ArrayTextReader();


        private const DBTypeCode c_BindTypeID_ARRAY_IUNKNOWN = DBTypeCode.ARRAY | DBTypeCode.IUNKNOWN;
        private const DBTypeCode c_ElementTypeID_IUNKNOWN = DBTypeCode.IUNKNOWN;
        private const VarTypeCode c_ElementVarTypeID_IUNKNOWN = VarTypeCode.IUNKNOWN;

        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
        private static readonly uint c_ElementSizeOf_IUNKNOWN = DBStructProps.SizeOf__Ptr;

        private BindService_ParamIn__ArrayTextReader() { }

        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // ARRAY combined with IUNKNOWN makes each element an interface pointer. The binding
            // object names IBP_ISequentialStream_WideChar as its interface, and cbMaxLen covers
            // only the SAFEARRAY pointer in the slot.
            return new Core_Binding(this)
            {
                Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_IUNKNOWN,
                BindObject = new TDBBindingObject(0, StdOleDbIID.IID_IBP_ISequentialStream_WideChar),
            };
        }

        [SecuritySafeCritical]
        protected override unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray)
        {
            // The count is checked before anything is allocated, so an array that fails the check
            // needs no cleanup.
            UIntPtr lElementCount = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_IUNKNOWN, c_ElementSizeOf_IUNKNOWN);

            bool lDestroyArray = false;
            IntPtr lpSafeArray_temp = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_IUNKNOWN, c_ElementSizeOf_IUNKNOWN, sourceArray, out lpSafeArray_temp, ref lDestroyArray);

                // The copy loop handles one element before it asks Next, so a zero-element source
                // has to bypass it here.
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
                        // The byte pointer advances by c_ElementSizeOf_IUNKNOWN, one pointer,
                        // after each successful Next: for four readers it starts at slot zero and
                        // moves three times.
                        byte* lpValue = (byte*)lpData.ToPointer();
                        while (true)
                        {
                            object value = sourceArray.GetValue(lPoint);

                            IBP_ISequentialStream_WideChar lIStream = null;
                            // A null element keeps lIStream null, and that null is handed to the
                            // writer for the slot. A non-null element must be a TextReader, or the
                            // cast throws and the catch destroys the SAFEARRAY.
                            if (value != null)
                            {
                                //
                                // WORKAROUND: Unable convert to IUnknown using siple cast.
                                //
                                TextReader lStream = (TextReader)value;

                                // The wrapper is created through the same COM provider as the
                                // SAFEARRAY, and the wrapper, not the reader, is what the slot
                                // receives.
                                lIStream = IBP_TSequentialStream_WideChar.Create(Ctx.ComApiProvider, lStream, 65536);
                            }

                            // The interface pointer is written at an address computed from the
                            // byte pointer, matching the byte-offset stepping used below.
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
                        // The unlock pairs only with a lock that AccessData reported taking.
                        if (lUnaccessData)
                        {
                            Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, lpSafeArray_temp);
                        }
                    }
                }
            }
            catch
            {
                // The destroy runs only for a SAFEARRAY that CreateArrayEx flagged as created, and
                // the bare throw keeps the original exception.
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
