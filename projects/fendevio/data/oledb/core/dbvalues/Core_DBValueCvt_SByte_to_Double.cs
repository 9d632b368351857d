namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_R8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_Double :
	Core_DBValueCvt_to_Double,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_Double(
	)
    {
    }

    /// <summary>
    /// Widens I1 to R8. All values -128..127 are exact, so this always returns S_OK. A DB null
    /// gives a null result.
    /// </summary>
    public HResultCode to_Double(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out double? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	// The source must be a Core_DBValue__SByte, or the cast throws.
	resultValue = 
	    ((Core_DBValue__SByte)srcValue).GetSByte();
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_Double
    Instance = new Core_DBValueCvt_SByte_to_Double();
    }
}
