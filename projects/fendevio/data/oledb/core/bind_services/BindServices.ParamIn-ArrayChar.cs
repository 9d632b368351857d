/*
 * Binds an input parameter whose value is a .NET char array as ARRAY|BSTR. Each char becomes its
 * own one-character BSTR inside a SAFEARRAY of VT_BSTR. CreateBinding requests status, length and
 * value, with a value slot of one pointer. CreateSafeArray__CER first checks the count and creates
 * the array, then locks its data. It then stores a newly allocated BSTR pointer in each slot, in
 * DimensionIterator order. On any exception the partly filled array is destroyed through
 * DestroyArray__Silent and the exception is rethrown.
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

    internal sealed class BindService_ParamIn__ArrayChar : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Single shared instance; the constructor is private.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayChar Instance = new BindService_ParamIn__ArrayChar();

        
        private const DBTypeCode c_BindTypeID_ARRAY_BSTR = DBTypeCode.ARRAY | DBTypeCode.BSTR; // c_cbBindTypeID == 2;
        
        private const DBTypeCode c_ElementTypeID_BSTR = DBTypeCode.BSTR; // c_cbElementTypeID == 2;
        private const VarTypeCode c_ElementVarTypeID_BSTR = VarTypeCode.BSTR; // VarTypeCode::VT_BSTR

        /// <summary>
        /// The value slot holds only the SAFEARRAY pointer.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Each element slot holds one BSTR pointer.
        /// </summary>
        private static readonly uint c_ElementSizeOf_BSTR = DBStructProps.SizeOf__BSTR;



        private BindService_ParamIn__ArrayChar()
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
                Type = c_BindTypeID_ARRAY_BSTR
            };

            return Result;
        }
        protected override IntPtr CreateSafeArray__CER(BindService_ParamIn.tagGetDataCtx Ctx, Array sourceArray)
        {
            // Create SafeArray [Type= VT_BSTR, element size(Bytes)= sizeof(IntPtr)]
            UIntPtr element_count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_BSTR, c_ElementSizeOf_BSTR);
            // Set through ref once the array exists; the catch destroys the array only then.
            bool safeArrayContentFilled = false;

            IntPtr pSafeArray = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArrayEx(Ctx.ComApiProvider, c_ElementVarTypeID_BSTR, c_ElementSizeOf_BSTR, sourceArray, out pSafeArray, ref safeArrayContentFilled);

                // An empty array is returned without locking its data or allocating strings.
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
                                // Next advances this index array in place.
                                int[] point = it.Point;

                                // Slots are pointers, so p++ moves one pointer width.
                                void** p = (void**)safeArrayDataPtr.ToPointer();
                                while (true)
                                {
                                    // Each element is unboxed to char below; an element of any
                                    // other type throws, and the catch destroys the array.
                                    object boxedWChar = sourceArray.GetValue(point);

                                    // The allocation runs inside finally so the new BSTR pointer
                                    // is stored in its slot as one step. Every string allocated so
                                    // far is then already in the array when the catch destroys it.
                                    RuntimeHelpers.PrepareConstrainedRegions();
                                    try { }
                                    finally
                                    {
                                        *p = (BStrUtils.AllocBStr(Ctx.ComApiProvider, (char)boxedWChar)).ToPointer();
                                    }
                                    // p advances only when another element follows, so it stays
                                    // within the data.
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
                            // Unlocks only if AccessData succeeded.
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
