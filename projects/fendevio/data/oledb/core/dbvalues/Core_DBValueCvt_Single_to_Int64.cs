/*
 * Rounds a single-precision DB value to the nearest whole number, with halves going away from
 * zero, and narrows it to a nullable 64-bit integer. DBNull gives null with S_OK; NaN or an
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
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_I8.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Int64 :
	Core_DBValueCvt_to_Int64,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Int64(
	)
    {
    }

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
	float src_value = ((Core_DBValue__Single)srcValue).GetSingle();
	// Halves go away from zero: -0.5 becomes 0 - floor(1.0) = -1, and 0.5 becomes 1.
	if (src_value < 0.0f)
	{
	    src_value = 0.0f -
		(float)Math.Floor(0.0f - src_value + 0.5f);
	}
	else
	{
	    src_value = (float)Math.Floor(src_value + 0.5f);
	}
	// Int64.MinValue is exactly representable as a float, so this lower bound is inclusive.
	if (float.IsNaN(src_value) || src_value < Int64.MinValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	// Int64.MaxValue rounds to 2^63 as a float, so the limit is an exclusive float literal. The
	// largest float accepted is 9223371487098961920, and positive infinity fails here.
	if (src_value >= 9223372036854775808.0f)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (long)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Int64
    Instance = new Core_DBValueCvt_Single_to_Int64();
    }
}
