/*
 * Copies a GUID column from an OLE DB row buffer into a Core_DBValue__Guid. The binding built by
 * CreateBinding gives the offsets and fixed size that ReadFromBuffer later relies on.
 * ReadFromBuffer then reads status, then length, then the value, filling the holder from
 * CreateDBValue only when the provider reports S_OK with an exact-size GUID.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

internal sealed class BindService_ColumnGet__GUID : BindService_ColumnGet
{
    // == DATA ================================================================================

    public static readonly /* no THREADDECL */ BindService_ColumnGet__GUID
        Instance = new();

    /// <summary>
    /// This is the GUID struct size as an unsigned pointer-sized value, matching the type of
    /// cbMaxLen and of the length read back. It is static readonly because a method produces it.
    /// </summary>
    private static readonly /* no THREADDECL */ UIntPtr
        c_SizeOf_GUID = (DBStructProps.GUID.SizeOf).ToUIntPtr();

    private const DBTypeCode /* const; no THREADDECL */ c_BindTypeID_GUID = DBTypeCode.GUID;

    // == CONSTRUCTOR =========================================================================

    private BindService_ColumnGet__GUID() {}

    // == METHODS =============================================================================

    // override
    public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
    {
        // Preconditions:
        Debug__CheckColumnInfo(ColumnInfo);

        Core_Binding     outBinding = new(this);
        // Binding length and status as well as the value is what allows the NULL and size checks
        // in ReadFromBuffer.
        outBinding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
        outBinding.cbMaxLen     = c_SizeOf_GUID;
        outBinding.Type         = c_BindTypeID_GUID;
        return outBinding;
    }

    // override
    public override Core_DBValue CreateDBValue()
    {
        // ReadFromBuffer casts to this exact class, so the two must stay paired.
        return new Core_DBValue__Guid();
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

        Core_DBValue__Guid __DBValue = (Core_DBValue__Guid) DBValue;
        // The holder is reset before anything is read, so every exit other than a successful read
        // leaves it reset.
        __DBValue.Reset();

        outErrors   = null;

        outStatus   = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        var Is_Null = outStatus == DBSTATUS.S_ISNULL;
        // NULL produces no error, and the caller sees it only through outStatus.
        if (Is_Null)
        {
            return;
        }

        var Is_OK = outStatus == DBSTATUS.S_OK;
        if (Is_OK)
        {
            var cbActual = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
            // The GUID must arrive whole. A reported length of 0, or any other value, fails here
            // and is passed to the helper.
            var Is_LengthGood = cbActual == c_SizeOf_GUID;
            if (!Is_LengthGood)
            {
                Helper__ProcessWrongColumnBindingLength(
                    ref outErrors, ColumnInfo, Binding, cbActual
                );
                return;
            }

            // The 16-byte GUID is read from the value offset with the MarshalHelper routine.
            Guid Value = MarshalHelper.ReadGuid(pData, Binding.obValue);
            __DBValue.SetGuid(Value);
        }
        else
        {
            // Any other status may produce an entry in outErrors through the helper, while
            // outStatus passes the provider's code back.
            Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, outStatus);

            // Do not return.
        }
    }

    /// <summary>
    /// Empty, because the GUID lives inline in the row buffer and nothing was allocated for it.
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
