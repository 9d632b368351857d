/*
 * Binds an input parameter whose value is a .NET DateTime array as ARRAY|DBTIMESTAMP, a SAFEARRAY
 * whose elements are DBTIMESTAMP structures. CreateBinding requests status, length and value, with
 * a value slot of one pointer. CreateSafeArray__CER checks the count and creates the array with
 * CreateArray, passing only the element size and no VARTYPE. It then locks the data, converts each
 * DateTime with tagDBTIMESTAMP.Create and writes it in DimensionIterator order. Any exception
 * destroys the partial array before it is rethrown.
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

    internal sealed class BindService_ParamIn__ArrayDateTime : BindService_ParamIn__ForSafeArray
    {
        /// <summary>
        /// Single shared instance; the constructor is private.
        /// </summary>
        public static readonly BindService_ParamIn__ArrayDateTime Instance = new BindService_ParamIn__ArrayDateTime();

        
        private const DBTypeCode c_BindTypeID_ARRAY_DBTIMESTAMP = DBTypeCode.ARRAY | DBTypeCode.DBTIMESTAMP; // c_cbBindTypeID == 2;

        private const DBTypeCode c_ElementTypeID_DBTIMESTAMP = DBTypeCode.DBTIMESTAMP; // c_cbElementTypeID == 2;

        /// <summary>
        /// The value slot holds only the SAFEARRAY pointer.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Byte size of one DBTIMESTAMP, used as the element size and as the pointer step.
        /// </summary>
        private static readonly uint c_ElementSizeOf_DBTIMESTAMP = DBStructProps.DBTIMESTAMP.SizeOf;



        private BindService_ParamIn__ArrayDateTime()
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
                Type = c_BindTypeID_ARRAY_DBTIMESTAMP
            };

            return Result;
        }
        protected override IntPtr CreateSafeArray__CER(BindService_ParamIn.tagGetDataCtx Ctx, Array sourceArray)
        {
            // Create SafeArray [element size(Bytes)= sizeof(DBTIMESTAMP)]
            UIntPtr element_count = Core_SafeArrayUtils.CheckElementCount(sourceArray, c_ElementTypeID_DBTIMESTAMP, c_ElementSizeOf_DBTIMESTAMP);
            // Set through ref once the array exists; the catch destroys the array only then.
            bool safeArrayContentFilled = false;

            IntPtr pSafeArray = IntPtr.Zero;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Core_SafeArrayUtils.CreateArray(Ctx.ComApiProvider, c_ElementSizeOf_DBTIMESTAMP, sourceArray, out pSafeArray, ref safeArrayContentFilled);

                // An empty array is returned without locking its data.
                if (element_count != UIntPtr.Zero)
                {
                    unsafe
                    {
                        DimensionIterator it = new DimensionIterator(sourceArray);
                        bool safeArrayDataAccessed = false;
                        RuntimeHelpers.PrepareConstrainedRegions();
                        try
                        {
                            // Get access to SafeArray Data
                            IntPtr safeArrayDataPtr = IntPtr.Zero;
                            Core_SafeArrayUtils.AccessData(Ctx.ComApiProvider, pSafeArray, true, out safeArrayDataPtr, ref safeArrayDataAccessed);
                            // Fill SafeArray
                            {
                                // Next advances this index array in place.
                                int[] point = it.Point;

                                // A byte pointer, so it can be advanced by the structure size in
                                // bytes.
                                byte* p = (byte*)safeArrayDataPtr.ToPointer();
                                while (true)
                                {
                                    // Unboxing throws for a null element (NullReferenceException)
                                    // or a non-DateTime element, and the catch then destroys the
                                    // array.
                                    DateTime boxedDateTime = (DateTime)sourceArray.GetValue(point);

                                    tagDBTIMESTAMP DBTimeStamp = tagDBTIMESTAMP.Create(boxedDateTime);
                                    // Writes the structure at p through the aligned-write helper.
                                    DBMarshal.AlignMemory__DirectWriteDBTimeStamp(new IntPtr(p), DBTimeStamp);

                                    // p advances only when another element follows, so it stays
                                    // within the data.
                                    if (!it.Next())
                                    {
                                        break;
                                    }

                                    // Increment pointer
                                    p = p + c_ElementSizeOf_DBTIMESTAMP;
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
