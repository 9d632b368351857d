/*
 * Binds an input parameter whose value is a .NET bool array as an OLE DB ARRAY|BOOL value, which
 * is a pointer to a SAFEARRAY of VT_BOOL. CreateBinding requests status, length and value, with a
 * value slot of one pointer. CreateSafeArray__CER, an override of the base class, first checks the
 * element count and creates a SAFEARRAY shaped like the source. It then locks the array's data and
 * writes each element as a 16-bit VARIANT_TRUE or VARIANT_FALSE, in the order DimensionIterator
 * visits the indices. On any exception it unlocks and destroys the partly built array, then
 * rethrows.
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

    internal sealed class BindService_ParamIn__ArrayBoolean : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Single shared instance; the constructor is private.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayBoolean Instance = new BindService_ParamIn__ArrayBoolean();

        
        private const DBTypeCode c_BindTypeID_ARRAY_BOOL = DBTypeCode.ARRAY | DBTypeCode.BOOL; // c_cbBindTypeID == 2;
        
        private const DBTypeCode c_ElementTypeID_BOOL = DBTypeCode.BOOL; // c_cbElementTypeID == 2;
        private const VarTypeCode c_ElementVarTypeID_BOOL = VarTypeCode.BOOL; // VarTypeCode::VT_BOOL;

        /// <summary>
        /// The value slot holds only the SAFEARRAY pointer, so its size is one pointer.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Byte size of one VT_BOOL element, passed both to the count check and to array creation.
        /// </summary>
        private static readonly uint c_ElementSizeOf_BOOL = DBStructProps.SizeOf__BOOL;



        private BindService_ParamIn__ArrayBoolean()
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
                Type = c_BindTypeID_ARRAY_BOOL
            };

            return Result;
        }
        protected override IntPtr CreateSafeArray__CER(BindService_ParamIn.tagGetDataCtx Ctx, Array sourceArray)
        {
            // Create SafeArray [Type= VT_BOOL, element size(Bytes)= sizeof(short)]
            UIntPtr element_count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_BOOL, c_ElementSizeOf_BOOL);

            // CreateArrayEx sets this through ref once pSafeArray owns an array; the catch
            // destroys the array only when it is true.
            bool safeArrayContentFilled = false;
            IntPtr pSafeArray = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_BOOL, c_ElementSizeOf_BOOL, sourceArray, out pSafeArray, ref safeArrayContentFilled);

                // An array with no elements is returned as created, without locking its data.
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
                                // The iterator's own index array is read once; Next advances it in
                                // place, so GetValue(point) reads the next element each pass.
                                int[] point = it.Point;

                                // VARIANT_BOOL is 16 bits, so each step of p moves 2 bytes.
                                short* p = (short*)safeArrayDataPtr.ToPointer();
                                while (true)
                                {
                                    // The unbox to bool throws if an element is not a bool, and
                                    // the catch then destroys the array.
                                    object boxedBOOL = sourceArray.GetValue(point);

                                    *p = (((bool)boxedBOOL) ? Core_VariantFactory.VARIANT_TRUE_Int16 : Core_VariantFactory.VARIANT_FALSE_Int16);
                                    // Next returns false after the last element; p moves only when
                                    // another element follows, so it never passes the end of the
                                    // data.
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
                            // Unlocks only if AccessData succeeded, so a failed lock is not paired
                            // with an unlock.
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
                // Rethrows the original exception once the array is destroyed, so the caller gets
                // no pointer.
                throw;
            }

            return pSafeArray;
        }
    }
}
