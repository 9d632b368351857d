/*
 * Copies a DBTIMESTAMPOFFSET column out of an OLE DB row buffer into a
 * Core_DBValue__DBTIMESTAMPOFFSET. CreateBinding describes the column's slot in the row buffer,
 * CreateDBValue makes the matching holder, and ReadFromBuffer decodes the slot at the binding's
 * offsets into that holder. A single stateless Instance serves every such column, because the
 * private constructor allows no other instances.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__DBTIMESTAMPOFFSET : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__DBTIMESTAMPOFFSET
        Instance = new();

    /// <summary>
    /// This is static readonly rather than const because it comes from a method call. The same size
    /// is the binding's cbMaxLen and also the only length ReadFromBuffer accepts.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_DBTIMESTAMPOFFSET = (DBStructProps.DBTIMESTAMPOFFSET.SizeOf).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_DBTIMESTAMPOFFSET = DBTypeCode.DBTIMESTAMPOFFSET;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__DBTIMESTAMPOFFSET() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        // The status part lets the reader spot NULL or provider errors. The length part lets it
        // check that a whole struct was written before the value is trusted.
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_DBTIMESTAMPOFFSET;
        outBinding.Type         = c_BindTypeID_DBTIMESTAMPOFFSET;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        // ReadFromBuffer casts its DBValue to exactly this type, so passing a holder of any other
        // type throws InvalidCastException there.
        return new Core_DBValue__DBTIMESTAMPOFFSET();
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

        Core_DBValue__DBTIMESTAMPOFFSET __DBValue = (Core_DBValue__DBTIMESTAMPOFFSET) DBValue;
        // The reset comes before any status check, so each early return (NULL, bad length,
        // provider error) leaves the holder reset instead of keeping whatever it held before.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        // NULL is not an error here. outErrors stays null, and the caller learns of the NULL only
        // through outStatus being S_ISNULL.
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            // Only an exact match passes. For example, a reported length of 0 goes to the helper,
            // and the holder stays reset.
            var Is_LengthGood = cbActual == c_SizeOf_DBTIMESTAMPOFFSET;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            tagDBTIMESTAMPOFFSET Value = DBMarshal.AlignMemory__ReadDBTimeStampOffset(pData, Binding.obValue);
            __DBValue.SetDBTimeStampOffset(Value);
        }
        else
        {
            // For any status other than S_OK or S_ISNULL, the helper may fill outErrors. outStatus
            // still returns the provider's own code.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    /// <summary>
    /// The binding sets no memory owner, and the value sits inline in the row buffer and is copied
    /// out on read, so there is nothing to free.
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
