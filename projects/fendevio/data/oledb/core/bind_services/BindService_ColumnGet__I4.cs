/*
 * Copies a four-byte signed integer (I4) column from an OLE DB row buffer into a
 * Core_DBValue__Int32. The binding from CreateBinding fixes the offsets and size that
 * ReadFromBuffer depends on, and CreateDBValue provides the holder that ReadFromBuffer fills. The
 * value is stored only when the provider's status is S_OK and its length equals the I4 size. One
 * stateless Instance serves all I4 columns.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__I4 : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__I4
        Instance = new();

    /// <summary>
    /// This is static readonly because it comes from a call. It is both the maximum length bound
    /// and the exact length expected back.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_I4 = (DBStructProps.SizeOf__I4).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_I4 = DBTypeCode.I4;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__I4() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        // Value, length and status are bound together so NULL, errors and size mismatches can be
        // told apart.
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_I4;
        outBinding.Type         = c_BindTypeID_I4;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        // The holder type must stay in step with the cast in ReadFromBuffer.
        return new Core_DBValue__Int32();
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

        Core_DBValue__Int32 __DBValue = (Core_DBValue__Int32) DBValue;
        // Clearing first guarantees that a NULL, wrong-length or error row leaves the holder
        // reset.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        // NULL gives S_ISNULL in outStatus and no error.
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            // An exact size match is required. A reported length of 0, for example, goes to the
            // helper and no Int32 is stored.
            var Is_LengthGood = cbActual == c_SizeOf_I4;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            // The four bytes are read at obValue only after status and length are confirmed.
            Int32 Value = MarshalHelper.ReadInt32(pData, Binding.obValue);
            __DBValue.SetInt32(Value);
        }
        else
        {
            // For statuses other than S_OK and S_ISNULL, the helper may set outErrors, and the
            // provider's code is still returned in outStatus.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    /// <summary>
    /// The value is inline and no memory owner is bound, so there is nothing to free.
    /// </summary>
    public override void ReleaseData(
        BindService.tagReleaseDataCtx   Ctx,
        Core_Binding                    Binding,
        IntPtr                          pData)
    {
    }

    // == DEBUG METHODS =======================================================================

    [Conditional("DEBUG")]
    static private void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
    {
    }

    [Conditional("DEBUG")]
    private void Debug__CheckBinding(Core_Binding Binding)
    {
    }

    [Conditional("DEBUG")]
    static private void Debug__CheckDBValue(Core_DBValue DBValue)
    {
    }
}
