/*
 * Reads a column bound as an OLE DB array of DBTIMESTAMPOFFSET values and turns it into a managed
 * array of tagDBTIMESTAMPOFFSET. CreateBinding asks the provider to place a SAFEARRAY pointer in
 * the row buffer. ReadFromBuffer_Value receives that pointer, checks the SafeArray's element size
 * and builds a managed array of matching shape. It then locks the SafeArray data and copies it
 * element by element while DimensionIterator walks the managed indices, and stores the result in
 * the value made by CreateDBValue. Errors go out through outErrors and end the read before
 * SetArray is reached.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.lib.com.HResultCode_Extensions;

using fendevio.data.oledb.core.dbvalues;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.bind_services {
    /// <summary>
    /// <see cref="DBTypeCode.DBTYPE_ARRAY"/> or
    /// <see cref="DBTypeCode.DBTYPE_BYREF"/>
    /// | <see cref="DBTypeCode.DBTYPE_ARRAY"/>:
    /// <see cref="tagDBTIMESTAMPOFFSET"/>[...]
    ///
    /// TypeCode:
    /// <list type="bullet">
    ///     <item>
    ///         <term>DBTYPE_ARRAY (<see cref="DBTypeCode.DBTYPE_ARRAY"/>)</term>
    ///     </item>
    ///     <item>
    ///         <term>
    ///             DBTYPE_BYREF (<see cref="DBTypeCode.DBTYPE_BYREF"/>)
    ///             | DBTYPE_ARRAY (<see cref="DBTypeCode.DBTYPE_ARRAY"/>)
    ///         </term>
    ///     </item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// Alignment of <see cref="tagDBTIMESTAMPOFFSET"/> is ignored:
    /// SafeArray elements are a swquence of <see cref="tagDBTIMESTAMPOFFSET"/>
    /// </remarks>
    internal sealed class BindService_ColumnGet__ARRAY_DBTIMESTAMPOFFSET
    : BindService_ColumnGet__ForSafeArray {

        /// <summary>
        /// The ARRAY flag ORed with the element type tells the provider to return a SafeArray of
        /// DBTIMESTAMPOFFSET for this binding.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_DBTIMESTAMPOFFSET
            = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_DBTIMESTAMPOFFSET;

        /// <summary>
        /// Single shared instance; the private constructor keeps it the only one, and the service
        /// keeps no per-column state.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_DBTIMESTAMPOFFSET
            Instance
            = new BindService_ColumnGet__ARRAY_DBTIMESTAMPOFFSET();

        /// <summary>
        /// The row buffer holds only a pointer to the SafeArray, so cbMaxLen is pointer size rather
        /// than room for the elements.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Expected per-element size in bytes. It is compared with the SafeArray's own element
        /// size, and it is the stride of the copy loop.
        /// </summary>
        private static readonly uint c_ElementSizeOf_DBTIMESTAMPOFFSET
            = DBStructProps.DBTIMESTAMPOFFSET.SizeOf;

        /// <summary>
        /// Element type handed to Helper__CreateArray for the managed result array.
        /// </summary>
        private static readonly Type sm_ResultElementType_DBTIMESTAMPOFFSET
            = Structure_TypeCache.TypeOf__OleDbLib_tagDBTIMESTAMPOFFSET;

        private BindService_ColumnGet__ARRAY_DBTIMESTAMPOFFSET() {}

        public override Core_Binding CreateBinding(
            Core_ColumnInfo ColumnInfo
        ) {
            // VALUE, LENGTH and STATUS are all bound. ColumnInfo is not consulted, so every column
            // served here gets the same binding.
            return new Core_Binding(this) {
                Part   = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type   = c_BindTypeID_ARRAY_DBTIMESTAMPOFFSET
            };
        }

        /// <summary>
        /// ReadFromBuffer_Value casts DBValue to Core_DBValue__Array_DBTIMESTAMPOFFSET, so the
        /// object made here must stay of that type.
        /// </summary>
        public override Core_DBValue CreateDBValue() {
            return new Core_DBValue__Array_DBTIMESTAMPOFFSET();
        }

        /// <summary>
        /// pSafeArray is the SafeArray pointer taken from the row buffer. Every early return leaves
        /// DBValue without a new array and reports the problem through outErrors.
        /// </summary>
        protected override unsafe void ReadFromBuffer_Value(
            tagReadFromBufferCtx Ctx,

            Core_ColumnInfo ColumnInfo,
            Core_Binding Binding,

            IntPtr pSafeArray,

            Core_DBValue DBValue,

            out OleDbException? outErrors
        ) {
            VarTypeCode typ_elm = default;

            // Cleared first, so a read that reaches SetArray reports no error.
            outErrors = null;

            if (HResultCode_Methods.ok(
                SafeArrayUtils.GetElementType__NoThrow(
                    Ctx.ComApiProvider,
                    pSafeArray,
                    out typ_elm
                )
            )) {
                Helper__ProcessError__GetTypedSafeArray(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    typ_elm
                );
                return;
            }

            // The element size recorded in the SafeArray descriptor must equal the expected size,
            // because the copy loop steps by the expected size. A mismatch stops the read before
            // the data is locked.
            uint SizeOf_SafeArrayElement
                = SafeArrayUtils.GetElementSize(pSafeArray);

            if (SizeOf_SafeArrayElement != c_ElementSizeOf_DBTIMESTAMPOFFSET) {
                Helper__ProcessError__WrongSafeArrayElementSize(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    SizeOf_SafeArrayElement,
                    c_ElementSizeOf_DBTIMESTAMPOFFSET
                );
                return;
            }

            // Builds a managed array with the SafeArray's dimensions and the element type above; a
            // null result means it could not be built.
            var array = Helper__CreateArray(
                ColumnInfo,

                Binding,

                pSafeArray,

                sm_ResultElementType_DBTIMESTAMPOFFSET,

                ref outErrors
            );

            // Without an array the read ends here, and SetArray is not called.
            if (array == null) {
                return;
            }

            var iter = new DimensionIterator(array);

            // When iter.Ok is false the SafeArray data is never locked, and the array from
            // Helper__CreateArray is stored without any copying.
            if (iter.Ok) {
                var access_data_dblock = false;

                // Prepares the try/finally below as a constrained execution region on .NET
                // Framework, so the unlock in finally is prepared ahead of time.
                RuntimeHelpers.PrepareConstrainedRegions();

                // AccessData locks the SafeArray, returns its data pointer and sets
                // access_data_dblock through ref. The finally block unlocks only when that flag is
                // true.
                try {
                    Core_SafeArrayUtils.AccessData(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        HasElements: true,
                        out var ppArray,
                        ref access_data_dblock
                    );

                    // indices is fetched once, so the loop depends on Next changing this same
                    // array in place.
                    var indices = iter.Point;

                    {
                        // A byte pointer lets the stride be the descriptor-checked element size.
                        var p = (byte*)ppArray.ToPointer();

                        for (;;) {
                            // Reads before it advances, so iter.Ok must mean at least one element
                            // exists. The iterator's index order must match the SafeArray's memory
                            // order, since p moves one element per Next.
                            var value
                                = DBMarshal.AlignMemory__DirectReadDBTimeStampOffset(p);
                            array.SetValue(value, indices);

                            // Next returns false after the last index, so p is never stepped past
                            // the final element.
                            if (!iter.Next()) break;
                            // Example: the third element is read 2 ×
                            // c_ElementSizeOf_DBTIMESTAMPOFFSET bytes after the data start.
                            p += c_ElementSizeOf_DBTIMESTAMPOFFSET;
                        }
                    }
                } finally {
                    // The flag is still false if AccessData failed before locking, and the unlock
                    // is then skipped.
                    if (access_data_dblock) {
                        Core_SafeArrayUtils.UnaccessData__Silent(
                            Ctx.ComApiProvider,
                            pSafeArray
                        );
                    }
                }
            }

            ((Core_DBValue__Array_DBTIMESTAMPOFFSET)DBValue)
                .SetArray(array);
        }

        /// <summary>
        /// No debug checks are made on this binding.
        /// </summary>
        protected override void Debug__CheckBinding(
            Core_Binding Binding
        ) {
            /* NOP */
        }

        /// <summary>
        /// No debug checks are made on this value.
        /// </summary>
        protected override void Debug__CheckDBValue(
            Core_DBValue DBValue
        ) {
            /* NOP */
        }
    }
}
