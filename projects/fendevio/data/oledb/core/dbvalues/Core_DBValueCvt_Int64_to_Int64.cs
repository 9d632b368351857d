namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_I8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_Int64 :
	Core_DBValueCvt_to_Int64,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_Int64(
	)
    {
    }

    /// <summary>
    /// Identity conversion from I8 to I8. It cannot overflow, and a DB null maps to a null result.
    /// </summary>
    public HResultCode to_Int64(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out long? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	// Only the boxing changes, from the DB value wrapper to a nullable long. The source must be a
	// Core_DBValue__Int64, or the cast throws.
	resultValue = ((Core_DBValue__Int64)srcValue).GetInt64();
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Int64_to_Int64
    Instance = new Core_DBValueCvt_Int64_to_Int64();
    }
}
