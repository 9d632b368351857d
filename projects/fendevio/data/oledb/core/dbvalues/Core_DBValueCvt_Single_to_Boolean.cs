namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_BOOL.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Boolean :
	Core_DBValueCvt_to_Boolean,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Boolean(
	)
    {
    }

    /// <summary>
    /// Converts R4 to BOOL. Only zero gives false, and -0.0 compares equal to zero so it is false
    /// too. Values such as 0.001 give true. The result is always S_OK.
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
	// The source must be a Core_DBValue__Single, or the cast throws.
	resultValue = ((Core_DBValue__Single)srcValue).GetSingle()
	    != 0.0;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Boolean
    Instance = new Core_DBValueCvt_Single_to_Boolean();
    }
}
