/*
 * Rounds a single-precision DB value to the nearest whole number, with halves going away from
 * zero, and narrows it to a nullable 16-bit integer. DBNull gives null with S_OK; NaN or an
 * out-of-range result gives null with DB_E_DATAOVERFLOW.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_I2.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Int16 :
	Core_DBValueCvt_to_Int16,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Int16(
	)
    {
    }

    public HResultCode to_Int16(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out short? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	float src_value = ((Core_DBValue__Single)srcValue).GetSingle();
	// Rounding negatives on their magnitude sends halves away from zero: -2.5 becomes 0 -
	// floor(3.0) = -3, and 2.5 becomes floor(3.0) = 3.
	if (src_value < 0.0f)
	{
	    src_value = 0.0f -
		(float)Math.Floor(0.0f - src_value + 0.5f);
	}
	else
	{
	    src_value = (float)Math.Floor(src_value + 0.5f);
	}
	// The range is tested on the rounded value: -32768.4 becomes -32768 and converts, while
	// -32768.5 becomes -32769 and overflows.
	if (float.IsNaN(src_value) || src_value < Int16.MinValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	if (src_value > Int16.MaxValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (short)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Int16
    Instance = new Core_DBValueCvt_Single_to_Int16();
    }
}
