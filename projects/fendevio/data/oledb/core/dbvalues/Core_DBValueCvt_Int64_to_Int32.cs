/*
 * Narrows a 64-bit integer DB value to a nullable 32-bit one. DBNull passes through as null with
 * S_OK, and any value outside the Int32 range is reported as DB_E_DATAOVERFLOW with a null result.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_I4.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_Int32 :
	Core_DBValueCvt_to_Int32,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_Int32(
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
	// The cast assumes srcValue holds a Core_DBValue__Int64; any other subtype throws
	// InvalidCastException.
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// Inclusive bounds: 2147483647 converts and 2147483648 overflows, so the int cast below never
	// wraps.
	if (src_value < Int32.MinValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	if (src_value > Int32.MaxValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (int)src_value;
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_Int64_to_Int32
    Instance = new Core_DBValueCvt_Int64_to_Int32();
    }
}
