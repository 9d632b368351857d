/*
 * Narrows a 64-bit integer DB value to a nullable 16-bit one. DBNull passes through as null with
 * S_OK. Values outside the Int16 range give null with DB_E_DATAOVERFLOW rather than a truncated
 * number.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_I2.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_Int16 :
	Core_DBValueCvt_to_Int16,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_Int16(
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
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// Both bounds are inclusive, so -32768 and 32767 convert while -32769 and 32768 overflow; the
	// cast below therefore stays exact.
	if (src_value < Int16.MinValue)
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

    /// <summary>
    /// The converter holds no state, so this one shared instance serves every caller, and the
    /// private constructor keeps it the only one.
    /// </summary>
    public static readonly
    Core_DBValueCvt_Int64_to_Int16
    Instance = new Core_DBValueCvt_Int64_to_Int16();
    }
}
