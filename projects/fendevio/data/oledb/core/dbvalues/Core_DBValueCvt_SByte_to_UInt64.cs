namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_UI8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_UInt64 :
	Core_DBValueCvt_to_UInt64,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_UInt64(
	)
    {
    }

    /// <summary>
    /// Converts I1 to UI8. Negatives return DB_E_DATAOVERFLOW, and 0..127 always fits.
    /// </summary>
    public HResultCode to_UInt64(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out ulong? resultValue
	)
    {
	// A DB null passes through as a null result with S_OK.
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	sbyte src_value =
	    ((Core_DBValue__SByte)srcValue).GetSByte();
	// Without this check, the unchecked cast would wrap -1 to 18446744073709551615.
	if (src_value < 0)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (ulong)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_UInt64
    Instance = new Core_DBValueCvt_SByte_to_UInt64();
    }
}
