namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_CY.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Decimal :
	Core_DBValueCvt_to_Decimal,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Decimal(
	)
    {
    }

    /// <summary>
    /// Converts R4 to CY as a decimal. Any failure from the decimal constructor is reported as
    /// DB_E_DATAOVERFLOW.
    /// </summary>
    public HResultCode to_Decimal(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out decimal? resultValue
	)
    {
	// The result is set to null first so the out value is assigned on every path, including the
	// catch.
	resultValue = null;
	if (srcValue.IsDBNull())
	{
	    return HResultCode.S_OK;
	}
	try
	{
	    // decimal(float) throws OverflowException for magnitudes beyond the decimal range, about
	    // 7.9e28, and for NaN or infinity.
	    resultValue = new decimal(((Core_DBValue__Single)srcValue).GetSingle());
	}
	catch (OverflowException)
	{
	    return HResult.DB_E_DATAOVERFLOW;
	}
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Decimal
    Instance = new Core_DBValueCvt_Single_to_Decimal();
    }
}
