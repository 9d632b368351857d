namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_R4.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_Single :
	Core_DBValueCvt_to_Single,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_Single(
	)
    {
    }

    /// <summary>
    /// Converts an I8 value to R4 and always returns S_OK. Float has 24 significant bits, so values
    /// above 2^24 are rounded to the nearest representable float. For example, 16777217 becomes
    /// 16777216.
    /// </summary>
    public HResultCode to_Single(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out float? resultValue
	)
    {
	// A DB null passes through as a null result.
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	resultValue = ((Core_DBValue__Int64)srcValue).GetInt64();
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Int64_to_Single
    Instance = new Core_DBValueCvt_Int64_to_Single();
    }
}
