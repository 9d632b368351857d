/*
 * Narrows a 64-bit integer DB value to a nullable unsigned 16-bit one. DBNull passes through as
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
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_UI2.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_UInt16 :
	Core_DBValueCvt_to_UInt16,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_UInt16(
	)
    {
    }

    public HResultCode to_UInt16(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out ushort? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// Any negative value overflows because the target is unsigned: -1 is rejected rather than cast
	// to 65535.
	if (src_value < 0)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	// 65535 converts; 65536 overflows.
	if (src_value > UInt16.MaxValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (ushort)src_value;
	return HResultCode.S_OK;
    }

    /// <summary>
    /// One shared stateless instance; the private constructor prevents others.
    /// </summary>
    public static readonly
    Core_DBValueCvt_Int64_to_UInt16
    Instance = new Core_DBValueCvt_Int64_to_UInt16();
    }
}
