namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_BOOL.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_Boolean :
	Core_DBValueCvt_to_Boolean,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_Boolean(
	)
    {
    }

    /// <summary>
    /// Converts I1 to BOOL. Zero becomes false and every other value, including negatives, becomes
    /// true. The result is always S_OK, and a DB null gives a null result.
    /// </summary>
    public HResultCode to_Boolean(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out bool? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	// The source must be a Core_DBValue__SByte, or the cast throws.
	resultValue = ((Core_DBValue__SByte)srcValue).GetSByte()
	    != 0;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_Boolean
    Instance = new Core_DBValueCvt_SByte_to_Boolean();
    }
}
