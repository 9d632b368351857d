/*
 * Rounds a single-precision DB value to the nearest whole number, with halves going away from
 * zero, then narrows it to a nullable byte. DBNull gives null with S_OK; NaN or an out-of-range
 * result gives null with DB_E_DATAOVERFLOW.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4 to \ref idl::dbtypes::DBTYPE_UI1.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Single_to_Byte :
	Core_DBValueCvt_to_Byte,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Single_to_Byte(
	)
    {
    }

    public HResultCode to_Byte(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out byte? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	float src_value = ((Core_DBValue__Single)srcValue).GetSingle();
	// Negatives are rounded on their magnitude so halves go away from zero: -2.5 becomes 0 -
	// floor(3.0) = -3. NaN fails this test and stays NaN through the else branch.
	if (src_value < 0.0f)
	{
	    src_value = 0.0f -
		(float)Math.Floor(0.0f - src_value + 0.5f);
	}
	else
	{
	    src_value = (float)Math.Floor(src_value + 0.5f);
	}
	// The test runs after rounding, so -0.4 rounds to 0 and converts, while -0.6 rounds to -1 and
	// overflows.
	if (src_value < 0 || float.IsNaN(src_value))
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	// 255.4 converts to 255; 255.5 rounds to 256 and overflows.
	if (src_value > 0xff)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (byte)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Single_to_Byte
    Instance = new Core_DBValueCvt_Single_to_Byte();
    }
}
