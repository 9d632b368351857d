/*
 * Reads a column bound as an OLE DB array of 64-bit integers and turns it into a managed long
 * array. CreateBinding asks for a SAFEARRAY pointer in the row buffer. ReadFromBuffer_Value checks
 * the SafeArray's VARTYPE and element size, then builds a managed array of matching dimensions. It
 * locks the SafeArray data and copies each value as DimensionIterator advances. The result is
 * stored in the Core_DBValue__Array_Int64 from CreateDBValue, while any error returns early
 * through outErrors.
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
    /// <see cref="long"/>[...]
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
    /// Alignment of <see cref="long"/> is ignored:
    /// SafeArray elements are a swquence of <see cref="long"/>
    /// </remarks>
    internal sealed class BindService_ColumnGet__ARRAY_I8
    : BindService_ColumnGet__ForSafeArray {

        //<VarTypeCode_list>

        private const VarTypeCode c_ElementVarTypeID_I8
            = VarTypeCode.VT_I8;
        //</VarTypeCode_list>

        private const DBTypeCode c_BindTypeID_ARRAY_I8
            = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_I8;

        /// <summary>
        /// Single shared instance; the private constructor keeps it the only one, and the service
        /// carries no per-column state.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_I8
            Instance
            = new BindService_ColumnGet__ARRAY_I8();

        /// <summary>
        /// The bound slot holds just the SafeArray pointer, so cbMaxLen is pointer size.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Expected element size, matched against the SafeArray descriptor before reading.
        /// </summary>
        private static readonly uint c_ElementSizeOf_I8
            = DBStructProps.SizeOf__I8;

        /// <summary>
        /// The managed result array has System.Int64 elements.
        /// </summary>
        private static readonly Type sm_ResultElementType_Int64
            = Structure_TypeCache.TypeOf__System_Int64;

        private BindService_ColumnGet__ARRAY_I8() {}

        public override Core_Binding CreateBinding(
            Core_ColumnInfo ColumnInfo
        ) {
            // VALUE, LENGTH and STATUS are bound. ColumnInfo is ignored, so every column gets the
            // same binding.
            return new Core_Binding(this) {
                Part   = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type   = c_BindTypeID_ARRAY_I8
            };
        }

        /// <summary>
        /// ReadFromBuffer_Value casts DBValue to Core_DBValue__Array_Int64, so this factory must
        /// return that type.
        /// </summary>
        public override Core_DBValue CreateDBValue() {
            return new Core_DBValue__Array_Int64();
        }

        /// <summary>
        /// pSafeArray comes from the row buffer. Each early return reports through outErrors and
        /// leaves DBValue without a new array.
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

            // The VARTYPE is compared only if the query succeeded. A failed query is not reported
            // here and the size check remains the guard. For example, a SafeArray reporting VT_R8
            // stops here against VT_I8.
            if (HResultCode_Methods.ok(
                    SafeArrayUtils.GetElementType__NoThrow(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        out typ_elm
                    )
                )
                && typ_elm != c_ElementVarTypeID_I8) {
                Helper__ProcessError__UnexpectedSafeArrayElementVarType(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    typ_elm,
                    c_ElementVarTypeID_I8
                );
                return;
            }

            // The element size must match, because the loop below steps one long per element.
            uint SizeOf_SafeArrayElement
                = SafeArrayUtils.GetElementSize(pSafeArray);

            if (SizeOf_SafeArrayElement != c_ElementSizeOf_I8) {
                Helper__ProcessError__WrongSafeArrayElementSize(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    SizeOf_SafeArrayElement,
                    c_ElementSizeOf_I8
                );
                return;
            }

            // Creates a managed long array of the SafeArray's shape; a null result means it could
            // not be created.
            var array = Helper__CreateArray(
                ColumnInfo,

                Binding,

                pSafeArray,

                sm_ResultElementType_Int64,

                ref outErrors
            );

            // With no array the read ends without calling SetArray.
            if (array == null) {
                return;
            }

            var iter = new DimensionIterator(array);

            // When iter.Ok is false the data block is never locked, and the array is stored as
            // created.
            if (iter.Ok) {
                var access_data_dblock = false;

                // Prepares the try/finally below as a constrained execution region on .NET
                // Framework, so the unlock in finally is prepared in advance.
                RuntimeHelpers.PrepareConstrainedRegions();

                try {
                    // Locks the SafeArray, returns its data pointer and sets access_data_dblock
                    // when the lock is held.
                    Core_SafeArrayUtils.AccessData(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        HasElements: true,
                        out var ppArray,
                        ref access_data_dblock
                    );

                    // indices is read only once, so the loop relies on Next changing it in place.
                    var indices = iter.Point;

                    {
                        // p++ steps sizeof(long), 8 bytes, so the third element is read at offset
                        // 16.
                        var p = (long*)ppArray.ToPointer();

                        for (;;) {
                            // Reading before Next means iter.Ok must ensure at least one element.
                            var value = *p;
                            array.SetValue(value, indices);

                            // When Next has no further index the loop stops, before p passes the
                            // last element.
                            if (!iter.Next()) break;
                            p++;
                        }
                    }
                } finally {
                    // The unlock runs only when a lock was recorded in the flag.
                    if (access_data_dblock) {
                        Core_SafeArrayUtils.UnaccessData__Silent(
                            Ctx.ComApiProvider,
                            pSafeArray
                        );
                    }
                }
            }

            ((Core_DBValue__Array_Int64)DBValue)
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
