/*
 * Reads an IDispatch column, held as one interface pointer in the row buffer, into a
 * Core_DBValue__IDispatch as a managed wrapper. The binding is client-owned, so the pointer the
 * provider leaves in the buffer is handled by this class. ReadFromBuffer wraps it in its own
 * managed object, and ReleaseData then releases the buffer's reference and zeroes the slot. If
 * ReleaseData runs first on the same row data, the slot is zero, and a later ReadFromBuffer stores
 * null. One stateless Instance serves all such columns.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__IDISPATCH : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__IDISPATCH
        Instance = new();

    /// <summary>
    /// The slot holds only an interface pointer, so its size is the pointer size. This size is also
    /// the only length accepted by both ReadFromBuffer and ReleaseData.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_IDISPATCH = (DBStructProps.SizeOf__Ptr).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_IDISPATCH = DBTypeCode.IDISPATCH;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__IDISPATCH() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_IDISPATCH;
        // With client ownership, the pointer stays in the row buffer for ReleaseData to Release.
        // This is why this binding, unlike the plain value types, needs a non-empty ReleaseData.
        outBinding.MemOwner     = DBMEMOWNER.CLIENTOWNED;
        outBinding.Type         = c_BindTypeID_IDISPATCH;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        return new Core_DBValue__IDispatch();
    }

    public override void ReadFromBuffer(
        tagReadFromBufferCtx              Ctx,
        Core_ColumnInfo                   ColumnInfo,
        Core_Binding                      Binding,
        IntPtr                            pData,
        Core_DBValue                      DBValue,
        out DBSTATUS                      outStatus,
        out OleDbException                outErrors)
    {
        // Pareconditions:
        Debug__CheckColumnInfo(ColumnInfo);
        Debug__CheckBinding(Binding);
        Debug__CheckDBValue(DBValue);

        Core_DBValue__IDispatch __DBValue = (Core_DBValue__IDispatch) DBValue;
        // Clearing first means NULL, wrong-length and error paths leave the holder without an
        // object.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            // The length must be exactly one pointer. For example, a reported length of 0 is
            // reported through the helper and nothing is wrapped.
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            var Is_LengthGood = cbActual == c_SizeOf_IDISPATCH;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            IntPtr pObject = MarshalHelper.ReadIntPtr(pData, Binding.obValue);
            // An S_OK slot containing a zero pointer is stored as a null object rather than passed
            // to the marshaller.
            if (pObject == IntPtr.Zero)
            {
                __DBValue.SetIDispatch(null);
            }
            else
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Inside a finally block, a thread abort cannot land between creating the wrapper
                // and storing it in the holder. GetUniqueObjectForIUnknown gives a wrapper not
                // shared with other callers and holding its own reference, so the buffer's
                // reference is still there for ReleaseData.
                try {} finally
                {
                    __DBValue.SetIDispatch(Marshal.GetUniqueObjectForIUnknown(pObject));
                }
            }
        }
        else
        {
            // Any status other than S_OK or S_ISNULL may yield an error through the helper, and
            // outStatus still carries the provider's code.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    public override void ReleaseData(
        BindService.tagReleaseDataCtx   Ctx,
        Core_Binding                    Binding,
        IntPtr                          pData)
    {
        // A pointer can only be present in an S_OK slot whose length is one pointer. For every
        // other status or length, the slot is left untouched.
        var provider_status = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        // __ Column has null data? {
        if (provider_status != ((uint) DBSTATUS.S_OK))
        {
            return;
        }
        // }
        // __ Column has null length? {
        var actual_length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
        if (actual_length != c_SizeOf_IDISPATCH)
        {
            return;
        }
        // }

        IntPtr pValue = MarshalHelper.MakePtr(pData, Binding.obValue);
        // The pointer is read through the computed slot address so the same address can be cleared
        // below.
        IntPtr pObject = MarshalHelper.DirectReadIntPtr(pValue);
        if (pObject != IntPtr.Zero)
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try {} finally
            {
                // Zeroing the slot before Release means a repeated ReleaseData call, or a later
                // read, finds no pointer and cannot release it twice. The finally block keeps the
                // clear and the release together.
                MarshalHelper.DirectWriteIntPtr(pValue, IntPtr.Zero);
                Marshal.Release(pObject);
            }
        }
    }

    // == DEBUG METHODS =======================================================================

    [Conditional("DEBUG")]
    static private void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
    {
    }

    [Conditional("Debug")]
    private void Debug__CheckBinding(Core_Binding Binding)
    {
    }

    [Conditional("DEBUG")]
    static private void Debug__CheckDBValue(Core_DBValue DBValue)
    {
    }
}
