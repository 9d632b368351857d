namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_R8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_Double :
	Core_DBValueCvt_to_Double,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_Double(
	)
    {
    }

    /// <summary>
    /// Widens an I8 value to R8 and always returns S_OK. A DB null gives a null result. Magnitudes
    /// above 2^53 can lose their low bits, because double holds 53 significant bits. For example,
    /// 9007199254740993 becomes 9007199254740992.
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
	// The cast assumes the caller passed a Core_DBValue__Int64. Any other non-null value makes the
	// cast throw.
	resultValue = ((Core_DBValue__Int64)srcValue).GetInt64();
	return HResultCode.S_OK;
    }

    /// <summary>
    /// Shared instance. The private constructor means every lookup reuses this one object.
    /// </summary>
    public static readonly
    Core_DBValueCvt_Int64_to_Double
    Instance = new Core_DBValueCvt_Int64_to_Double();
    }
}
