namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_UI1.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_Byte :
	Core_DBValueCvt_to_Byte,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_Byte(
	)
    {
    }

    /// <summary>
    /// Converts I1 to UI1. Only negatives fail, with DB_E_DATAOVERFLOW, because 0..127 always fits
    /// in a byte.
    /// </summary>
    public HResultCode to_Byte(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out byte? resultValue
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
	// Without this check, the unchecked cast would wrap negatives, so -1 would become 255.
	if (src_value < 0)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (byte)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_Byte
    Instance = new Core_DBValueCvt_SByte_to_Byte();
    }
}
