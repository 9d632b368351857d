namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_CY.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_Decimal :
	Core_DBValueCvt_to_Decimal,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_Decimal(
	)
    {
    }

    /// <summary>
    /// Converts I1 to CY as a decimal. Every sbyte value is exact in a decimal, so this always
    /// returns S_OK.
    /// </summary>
    public HResultCode to_Decimal(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out decimal? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	// The sbyte is widened to int so the decimal(int) constructor is used. For example, -128
	// becomes -128m.
	resultValue = new decimal(
	    ((Core_DBValue__SByte)srcValue).GetSByte()
	    );
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_Decimal
    Instance = new Core_DBValueCvt_SByte_to_Decimal();
    }
}
