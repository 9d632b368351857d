/*
 * Copies a DECIMAL column from an OLE DB row buffer into a Core_DBValue__Decimal as a .NET
 * decimal. CreateBinding fixes the slot's layout and type code, CreateDBValue supplies the holder
 * that ReadFromBuffer expects, and ReadFromBuffer checks status and length before decoding the
 * value. The single shared Instance carries no per-column state.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__DECIMAL : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__DECIMAL
        Instance = new();

    /// <summary>
    /// This is computed once at type initialisation. It is used both as the bound maximum length
    /// and as the exact length a read must report.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_DECIMAL = (DBStructProps.DECIMAL.SizeOf).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_DECIMAL = DBTypeCode.DECIMAL;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__DECIMAL() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        // Value, length and status are all bound, so a read can tell NULL and errors apart from
        // real data and can check the byte count.
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_DECIMAL;
        outBinding.Type         = c_BindTypeID_DECIMAL;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        // This holder type has to match the cast in ReadFromBuffer, or the read throws.
        return new Core_DBValue__Decimal();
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

        Core_DBValue__Decimal __DBValue = (Core_DBValue__Decimal) DBValue;
        // Clearing first means NULL, wrong-length and error paths all exit with an empty holder
        // rather than a stale value.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        // A NULL column returns at once, with outErrors null and S_ISNULL in outStatus.
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            // Any length other than the DECIMAL struct size is rejected. A reported length of 0,
            // for instance, is passed to the helper, and no value is set.
            var Is_LengthGood = cbActual == c_SizeOf_DECIMAL;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            // The value is only read after both the status and length checks pass.
            decimal Value = DBMarshal.AlignMemory__ReadDecimal(pData, Binding.obValue);
            __DBValue.SetDecimal(Value);
        }
        else
        {
            // Statuses other than S_OK and S_ISNULL are routed here. The helper may record an
            // error in outErrors, and outStatus keeps the provider's code.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    /// <summary>
    /// The value is inline and no memory owner is bound, so this override does nothing.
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
