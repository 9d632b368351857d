/*
 * Narrows a 64-bit integer DB value to a nullable signed byte. DBNull passes through as null with
 * S_OK, and values outside -128..127 give null with DB_E_DATAOVERFLOW.
 */
namespace fendevio.data.oledb.core.dbvalues
{

    using System;

    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    using HResult = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I8 to \ref idl::dbtypes::DBTYPE_I1.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_Int64_to_SByte :
	Core_DBValueCvt_to_SByte,
	Core_DBValueCvt
    {    private Core_DBValueCvt_Int64_to_SByte(
	)
    {
    }

    public HResultCode to_SByte(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out sbyte? resultValue
	)
    {
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	long src_value =
	    ((Core_DBValue__Int64)srcValue).GetInt64();
	// Rejecting -129 and 128 here keeps them from reaching the sbyte cast, which would otherwise
	// wrap them to 127 and -128.
	if (src_value < SByte.MinValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	if (src_value > SByte.MaxValue)
	{
	    resultValue = null;
	    return HResult.DB_E_DATAOVERFLOW;
	}
	resultValue = (sbyte)src_value;
	return HResultCode.S_OK;
    }

    /// <summary>
    /// One shared stateless instance; the private constructor prevents others.
    /// </summary>
    public static readonly
    Core_DBValueCvt_Int64_to_SByte
    Instance = new Core_DBValueCvt_Int64_to_SByte();
    }
}
