/*
 * Copies a one-byte signed integer (I1) column from an OLE DB row buffer into a
 * Core_DBValue__SByte. CreateBinding lays out value, length and status for the column,
 * CreateDBValue creates the holder, and ReadFromBuffer validates status and length before reading
 * the byte. The one shared Instance holds no column state, so the same object serves every I1
 * column.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__I1 : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__I1
        Instance = new();

    /// <summary>
    /// This is the I1 size as a UIntPtr. It sets cbMaxLen and is the only length a read will
    /// accept.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_I1 = (DBStructProps.SizeOf__I1).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_I1 = DBTypeCode.I1;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__I1() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        // The length and status parts are bound so ReadFromBuffer can reject NULLs, errors and
        // short data before reading.
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_I1;
        outBinding.Type         = c_BindTypeID_I1;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        // The returned type must match the cast in ReadFromBuffer.
        return new Core_DBValue__SByte();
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

        Core_DBValue__SByte __DBValue = (Core_DBValue__SByte) DBValue;
        // Resetting first means NULL, wrong-length and error exits all leave the holder reset.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        // NULL returns immediately with no error, reported only as S_ISNULL in outStatus.
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            // Only the exact I1 size passes. A reported length of 0, for example, is handed to the
            // helper and no value is stored.
            var Is_LengthGood = cbActual == c_SizeOf_I1;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            // The read happens only once status is S_OK and the length matches.
            SByte Value = MarshalHelper.ReadInt8(pData, Binding.obValue);
            __DBValue.SetSByte(Value);
        }
        else
        {
            // Any status other than S_OK or S_ISNULL goes to the helper, which may set outErrors.
            // The provider's status is still returned.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    /// <summary>
    /// Nothing to release: the byte is inline and no memory owner is bound.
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
