/*
 * Reads a column bound as an OLE DB array of GUIDs and turns it into a managed Guid array.
 * CreateBinding has the provider write a SAFEARRAY pointer into the row buffer.
 * ReadFromBuffer_Value checks the SafeArray's element size and creates a managed array of the same
 * dimensions. It then locks the SafeArray data and copies each GUID in the order DimensionIterator
 * visits indices. The array is stored in the Core_DBValue__Array_Guid from CreateDBValue, and
 * errors are returned through outErrors without storing anything.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.com.HResultCode_Extensions;

using fendevio.data.oledb.core.dbvalues;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.bind_services {
    /// <summary>
    /// <see cref="DBTypeCode.DBTYPE_ARRAY"/> or
    /// <see cref="DBTypeCode.DBTYPE_BYREF"/>
    /// | <see cref="DBTypeCode.DBTYPE_ARRAY"/>:
    /// <see cref="Guid"/>[...]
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
    internal sealed class BindService_ColumnGet__ARRAY_GUID
    : BindService_ColumnGet__ForSafeArray {

        /// <summary>
        /// DBTYPE_ARRAY ORed with DBTYPE_GUID requests a SafeArray of GUID elements for this
        /// binding.
        /// </summary>
        private const DBTypeCode c_BindTypeID_ARRAY_GUID
            = DBTypeCode.DBTYPE_ARRAY | DBTypeCode.DBTYPE_GUID;

        /// <summary>
        /// Single shared instance behind a private constructor; the service has no per-column
        /// state.
        /// </summary>
        public static readonly BindService_ColumnGet__ARRAY_GUID
            Instance
            = new BindService_ColumnGet__ARRAY_GUID();

        /// <summary>
        /// Only a SafeArray pointer is written to the row buffer, so cbMaxLen is pointer size.
        /// </summary>
        private static readonly nuint c_SizeOf_SafeArrayPtr
            = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// Expected GUID element size. It is compared with the SafeArray's element size and used as
        /// the stride of the copy loop.
        /// </summary>
        private static readonly uint c_ElementSizeOf_GUID
            = DBStructProps.GUID.SizeOf;

        /// <summary>
        /// The managed result array has System.Guid elements.
        /// </summary>
        private static readonly Type sm_ResultElementType_Guid
            = Structure_TypeCache.TypeOf__System_Guid;

        private BindService_ColumnGet__ARRAY_GUID() {}

        public override Core_Binding CreateBinding(
            Core_ColumnInfo ColumnInfo
        ) {
            // VALUE, LENGTH and STATUS are all bound. ColumnInfo is ignored, so the binding is the
            // same for every column.
            return new Core_Binding(this) {
                Part   = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
                cbMaxLen = c_SizeOf_SafeArrayPtr,
                Type   = c_BindTypeID_ARRAY_GUID
            };
        }

        /// <summary>
        /// ReadFromBuffer_Value later casts DBValue to Core_DBValue__Array_Guid, so this must
        /// return that type.
        /// </summary>
        public override Core_DBValue CreateDBValue() {
            return new Core_DBValue__Array_Guid();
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

            // The SafeArray descriptor's element size must equal the GUID size, since the loop
            // steps by that size; otherwise the read stops before any data is locked.
            uint SizeOf_SafeArrayElement
                = SafeArrayUtils.GetElementSize(pSafeArray);

            if (SizeOf_SafeArrayElement != c_ElementSizeOf_GUID) {
                Helper__ProcessError__WrongSafeArrayElementSize(
                    ref outErrors,
                    ColumnInfo,
                    Binding,
                    SizeOf_SafeArrayElement,
                    c_ElementSizeOf_GUID
                );
                return;
            }

            // Builds a managed Guid array with the SafeArray's dimensions; a null result means it
            // could not be built.
            var array = Helper__CreateArray(
                ColumnInfo,

                Binding,

                pSafeArray,

                sm_ResultElementType_Guid,

                ref outErrors
            );

            // A null array ends the read with no SetArray call.
            if (array == null) {
                return;
            }

            var iter = new DimensionIterator(array);

            // If iter.Ok is false the data block is not locked, and the array created above is
            // stored without copying.
            if (iter.Ok) {
                var access_data_dblock = false;

                // Prepares the try/finally below as a constrained execution region on .NET
                // Framework, so the unlock is prepared before entry.
                RuntimeHelpers.PrepareConstrainedRegions();

                try {
                    // Locks the SafeArray, returns its data pointer and reports the lock through
                    // access_data_dblock, which finally checks.
                    Core_SafeArrayUtils.AccessData(
                        Ctx.ComApiProvider,
                        pSafeArray,
                        HasElements: true,
                        out var ppArray,
                        ref access_data_dblock
                    );

                    // indices is taken once, so Next must update this same array for each SetValue
                    // to hit a new position.
                    var indices = iter.Point;

                    {
                        // A byte pointer allows stepping by the checked GUID size.
                        var p = (byte*)ppArray.ToPointer();

                        for (;;) {
                            // Reads the GUID at p through MarshalHelper. Because the read happens
                            // before Next, iter.Ok must guarantee at least one element.
                            var value
                                = MarshalHelper.DirectReadGuid(
                                    new IntPtr(p)
                                );
                            array.SetValue(value, indices);

                            // When Next returns false the loop ends, without advancing p past the
                            // last element.
                            if (!iter.Next()) break;
                            // Example: with 16-byte GUIDs, the fourth element starts at byte 48.
                            p += c_ElementSizeOf_GUID;
                        }
                    }
                } finally {
                    // The unlock runs only when AccessData recorded a lock in the flag.
                    if (access_data_dblock) {
                        Core_SafeArrayUtils.UnaccessData__Silent(
                            Ctx.ComApiProvider,
                            pSafeArray
                        );
                    }
                }
            }

            ((Core_DBValue__Array_Guid)DBValue)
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
