namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_UI8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_UInt64 :
	Core_DBValueCvt_to_UInt64,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_UInt64(
	)
    {
    }

    /// <summary>
    /// Converts an I8 value to UI8. Only negatives can fail, since every non-negative long fits in
    /// a ulong.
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
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// This is the only range check needed. Without it, -1 would wrap to 18446744073709551615.
	if (src_value < 0)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (ulong)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Int64_to_UInt64
    Instance = new Core_DBValueCvt_Int64_to_UInt64();
    }
}
