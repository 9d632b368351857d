/*
 * Binds an input parameter whose value is a .NET byte array as an OLE DB ARRAY|UI1 value, which is
 * a pointer to a SAFEARRAY of VT_UI1. CreateBinding requests status, length and value, with a
 * value slot of one pointer. CreateSafeArray__CER first checks the element count and creates a
 * SAFEARRAY with the source array's shape. It then locks the data and copies the array one byte at
 * a time, in DimensionIterator order. Any exception destroys the partly built array before it is
 * rethrown, so only a complete array is returned.
 */
using System;

using fendevio.lib.structure;
using fendevio.lib.win32;
using System.Runtime.CompilerServices;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.oledb;
    using fendevio.lib.interop;
    using fendevio.lib.ole_auto;

    internal sealed class BindService_ParamIn__ArrayByte : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Single shared instance; the constructor is private.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayByte Instance = new BindService_ParamIn__ArrayByte();

        
        private const DBTypeCode c_BindTypeID_ARRAY_UI1 = DBTypeCode.ARRAY | DBTypeCode.UI1; // c_cbBindTypeID == 2;

        private const DBTypeCode c_ElementTypeID_UI1 = DBTypeCode.UI1; // c_cbElementTypeID == 1;
        private const VarTypeCode c_ElementVarTypeID_UI1 = VarTypeCode.UI1; // VarTypeCode::VT_UI1;

        /// <summary>
        /// The value slot holds only the SAFEARRAY pointer.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// One byte per VT_UI1 element, used for both the count check and array creation.
        /// </summary>
        private static readonly uint c_ElementSizeOf_UI1 = DBStructProps.SizeOf__UI1;



        private BindService_ParamIn__ArrayByte()
            : base()
        {
        }
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            Core_Binding Result = new Core_Binding(this)
            {
                Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
                ParamIO = DBPARAMIO.INPUT,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type = c_BindTypeID_ARRAY_UI1
            };

            return Result;
        }
        protected override IntPtr CreateSafeArray__CER(BindService_ParamIn.tagGetDataCtx Ctx, Array sourceArray)
        {
            // Create SafeArray [Type= VT_UI1, element size(Bytes)= sizeof(byte)]
            UIntPtr element_count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_UI1, c_ElementSizeOf_UI1);
            // Set through ref by CreateArrayEx once pSafeArray owns an array, and checked by the
            // catch before destroying it.
            bool safeArrayContentFilled = false;

            IntPtr pSafeArray = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_UI1, c_ElementSizeOf_UI1, sourceArray, out pSafeArray, ref safeArrayContentFilled);

                // For an empty array the SAFEARRAY is returned as created, without locking its
                // data.
                if (element_count != UIntPtr.Zero)
                {
                    unsafe
                    {
                        DimensionIterator it = new DimensionIterator(sourceArray);
                        bool safeArrayDataAccessed = false;
                        RuntimeHelpers.PrepareConstrainedRegions();
                        try
                        {
                            IntPtr safeArrayDataPtr = IntPtr.Zero;
                            Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, true, out safeArrayDataPtr, ref safeArrayDataAccessed);
                            // Fill SafeArray
                            {
                                // Next updates this index array in place, so the same reference
                                // reads each element in turn.
                                int[] point = it.Point;

                                // Elements are one byte wide, so p++ moves to the next slot.
                                byte* p = (byte*)safeArrayDataPtr.ToPointer();
                                while (true)
                                {
                                    // The unbox to byte throws for an element of any other type,
                                    // and the catch then destroys the array.
                                    object boxedByte = sourceArray.GetValue(point);

                                    *p = (byte)boxedByte;
                                    // p advances only when another element follows, so it stays
                                    // inside the locked data.
                                    if (!it.Next())
                                    {
                                        break;
                                    }

                                    p++;
                                }
                            }
                        }
                        finally
                        {
                            // Unlocks only when the lock was taken.
                            if (safeArrayDataAccessed)
                            {
                                Core_SafeArrayUtils.UnaccessData__Silent(Ctx.ComApiProvider, pSafeArray);
                            }
                        }
                    }
                }
            }
            catch
            {
                if (safeArrayContentFilled)
                {
                    Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, pSafeArray);
                }
                // Rethrows once the partial array is destroyed.
                throw;
            }

            return pSafeArray;
        }
    }
}
