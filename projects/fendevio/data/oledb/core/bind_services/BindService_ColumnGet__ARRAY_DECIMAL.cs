/*
 * Reads a column bound as an OLE DB array of DECIMAL values and turns it into a managed decimal
 * array. CreateBinding asks the provider for a SAFEARRAY pointer in the row buffer.
 * ReadFromBuffer_Value then checks the SafeArray's element VARTYPE and element size, and builds a
 * managed array of the same shape with Helper__CreateArray. It locks the SafeArray data and copies
 * it element by element while DimensionIterator walks the managed indices. The filled array is
 * stored in the Core_DBValue__Array_Decimal made by CreateDBValue, and any failure ends the read
 * through outErrors before that store.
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
    /// <see cref="decimal"/>[...]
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
    /// Alignment of <see cref="decimal"/> is ignored:
    /// SafeArray elements are a swquence of <see cref="DECIMAL"/>
    /// </remarks>
    internal sealed class BindService_ColumnGet__ARRAY_DECIMAL
    : BindService_ColumnGet__ForSafeArray {

        //<VarTypeCode_list>

        private const VarTypeCode c_ElementVarTypeID_DECIMAL
            = VarTypeCode.VT_DECIMAL;
        //</VarTypeCode_list>

        private const DBTypeCode c_BindTypeID_ARRAY_DECIMAL
            = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_DECIMAL;

        /// <summary>
        /// Single shared instance; the private constructor keeps it the only one, and the service
        /// holds no per-column state.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_DECIMAL
            Instance
            = new BindService_ColumnGet__ARRAY_DECIMAL();

        /// <summary>
        /// The row buffer slot holds just the SafeArray pointer, so cbMaxLen is pointer size.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Expected byte size of one DECIMAL element. It is compared with the SafeArray's element
        /// size, and it is the stride between reads.
        /// </summary>
        private static readonly uint c_ElementSizeOf_DECIMAL
            = DBStructProps.DECIMAL.SizeOf;

        /// <summary>
        /// The managed result array has System.Decimal elements.
        /// </summary>
        private static readonly Type sm_ResultElementType_Decimal
            = Structure_TypeCache.TypeOf__System_Decimal;

        private BindService_ColumnGet__ARRAY_DECIMAL() {}

        public override Core_Binding CreateBinding(
            Core_ColumnInfo ColumnInfo
        ) {
            // VALUE, LENGTH and STATUS are bound. ColumnInfo is not used, so every column served
            // here gets the same binding.
            return new Core_Binding(this) {
                Part   = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type   = c_BindTypeID_ARRAY_DECIMAL
            };
        }

        /// <summary>
        /// ReadFromBuffer_Value casts DBValue to Core_DBValue__Array_Decimal, so this factory must
        /// return that type.
        /// </summary>
        public override Core_DBValue CreateDBValue() {
            return new Core_DBValue__Array_Decimal();
        }

        /// <summary>
        /// pSafeArray is the SafeArray pointer from the row buffer. Each early return leaves
        /// DBValue without a new array and reports through outErrors.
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

            // Cleared first, so a read that completes reports no error.
            outErrors = null;

            // The VARTYPE is compared only when the query succeeds. If GetElementType__NoThrow
            // fails, no error is raised here and the size check below remains the guard. For
            // example, a SafeArray reporting VT_I4 stops here.
            if (HResultCode_Methods.ok(
                    SafeArrayUtils.GetElementType__NoThrow(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        out typ_elm
                    )
                )
                && typ_elm != c_ElementVarTypeID_DECIMAL) {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    typ_elm,
                    c_ElementVarTypeID_DECIMAL
                );
                return;
            }

            // The element size from the SafeArray descriptor must match DECIMAL's, because the
            // copy loop advances by that fixed size.
            uint SizeOf_SafeArrayElement
                = SafeArrayUtils.GetElementSize(pSafeArray);

            if (SizeOf_SafeArrayElement != c_ElementSizeOf_DECIMAL) {
                Helper__ProcessError__WrongSafeArrayElementSize(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    SizeOf_SafeArrayElement,
                    c_ElementSizeOf_DECIMAL
                );
                return;
            }

            // Creates a managed decimal array with the SafeArray's dimensions; a null result means
            // it could not be made.
            var array = Helper__CreateArray(
                ColumnInfo,

                Binding,

                pSafeArray,

                sm_ResultElementType_Decimal,

                ref outErrors
            );

            // With no array the read stops here and SetArray is not called.
            if (array == null) {
                return;
            }

            var iter = new DimensionIterator(array);

            // When iter.Ok is false the data is never locked, and the array from
            // Helper__CreateArray is stored as created.
            if (iter.Ok) {
                var access_data_dblock = false;

                // Prepares the try/finally below as a constrained execution region on .NET
                // Framework, so the unlock in finally is prepared before the try runs.
                RuntimeHelpers.PrepareConstrainedRegions();

                try {
                    // Locks the SafeArray and yields its data pointer. access_data_dblock, set
                    // through ref, tells finally whether a lock was taken.
                    Core_SafeArrayUtils.AccessData(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        HasElements: true,
                        out var ppArray,
                        ref access_data_dblock
                    );

                    // indices is read once, so the loop relies on Next updating this array in
                    // place.
                    var indices = iter.Point;

                    {
                        // A byte pointer lets the stride be the checked element size.
                        var p = (byte*)ppArray.ToPointer();

                        for (;;) {
                            // The element is read through DBMarshal from the byte address rather
                            // than by dereferencing a typed pointer. The read comes before Next,
                            // so iter.Ok must imply at least one element.
                            var value
                                = DBMarshal.AlignMemory__DirectReadDecimal(p);
                            array.SetValue(value, indices);

                            // Once Next reports no further index the loop exits, and p is not
                            // advanced past the last element.
                            if (!iter.Next()) break;
                            // Example: with 16-byte DECIMAL elements, the third element starts at
                            // byte 32 of the data block.
                            p += c_ElementSizeOf_DECIMAL;
                        }
                    }
                } finally {
                    // If AccessData failed before locking, the flag stays false and no unlock is
                    // attempted.
                    if (access_data_dblock) {
                        Core_SafeArrayUtils.UnaccessData__Silent(
                            Ctx.ComApiProvider,
                            pSafeArray
                        );
                    }
                }
            }

            ((Core_DBValue__Array_Decimal)DBValue)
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
