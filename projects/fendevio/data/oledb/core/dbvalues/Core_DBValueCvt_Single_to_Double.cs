namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_R8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Double :
	Core_DBValueCvt_to_Double,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Double(
	)
    {
    }

    /// <summary>
    /// Widens R4 to R8. Every float is exact as a double, so this always returns S_OK. A DB null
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
	// The source must be a Core_DBValue__Single, or the cast throws.
	resultValue = (double)((Core_DBValue__Single)srcValue).GetSingle();
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Double
    Instance = new Core_DBValueCvt_Single_to_Double();
    }
}
