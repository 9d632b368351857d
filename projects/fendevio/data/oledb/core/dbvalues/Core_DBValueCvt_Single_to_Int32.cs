/*
 * Rounds a single-precision DB value to the nearest whole number, with halves going away from
 * zero, and narrows it to a nullable 32-bit integer. DBNull gives null with S_OK; NaN or an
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
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_I4.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Int32 :
	Core_DBValueCvt_to_Int32,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Int32(
	)
    {
    }

    public HResultCode to_Int32(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out int? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	float src_value = ((Core_DBValue__Single)srcValue).GetSingle();
	// NaN fails this test, takes the else branch and stays NaN, which the next check catches;
	// negative infinity stays infinite and fails the lower bound.
	if (src_value < 0.0f)
	{
	    src_value = 0.0f -
		(float)Math.Floor(0.0f - src_value + 0.5f);
	}
	else
	{
	    src_value = (float)Math.Floor(src_value + 0.5f);
	}
	if (float.IsNaN(src_value) || src_value < Int32.MinValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	// Int32.MaxValue converted to float rounds up to 2147483648, so the limit is written as that
	// exclusive float. The largest float accepted is 2147483520.
	if (src_value >= 2147483648.0f)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (int)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Int32
    Instance = new Core_DBValueCvt_Single_to_Int32();
    }
}
