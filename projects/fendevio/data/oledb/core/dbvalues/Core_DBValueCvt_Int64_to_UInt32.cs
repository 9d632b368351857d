/*
 * Narrows a 64-bit integer DB value to a nullable unsigned 32-bit one. DBNull passes through as
 * null with S_OK, and a negative or too-large value gives null with DB_E_DATAOVERFLOW.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_UI4.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_UInt32 :
	Core_DBValueCvt_to_UInt32,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_UInt32(
	)
    {
    }

    public HResultCode to_UInt32(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out uint? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// Negative inputs cannot be represented, so -1 fails here instead of becoming 4294967295.
	if (src_value < 0)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	// UInt32.MaxValue widens to long for this comparison, so 4294967295 converts and 4294967296
	// overflows.
	if (src_value > UInt32.MaxValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (uint)src_value;
	return HResultCode.S_OK;
    }

    /// <summary>
    /// One shared stateless instance; the private constructor prevents others.
    /// </summary>
    public static readonly
    Core_DBValueCvt_Int64_to_UInt32
    Instance = new Core_DBValueCvt_Int64_to_UInt32();
    }
}
