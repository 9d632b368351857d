namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_I1 to \ref idl::dbtypes::DBTYPE_I2.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal sealed class Core_DBValueCvt_SByte_to_Int16 :
	Core_DBValueCvt_to_Int16,
	Core_DBValueCvt
    {    private Core_DBValueCvt_SByte_to_Int16(
	)
    {
    }

    /// <summary>
    /// Widens I1 to I2. Every sbyte fits, so no range check is needed and the result is always
    /// S_OK.
    /// </summary>
    public HResultCode to_Int16(
	Core_DBValueCvtCtx ctx,
	Core_DBValue srcValue,
	out short? resultValue
	)
    {
	// A DB null passes through as a null result.
	if (srcValue.IsDBNull())
	{
	    resultValue = null;
	    return HResultCode.S_OK;
	}
	resultValue = 
	    ((Core_DBValue__SByte)srcValue).GetSByte();
	return HResultCode.S_OK;
    }

    public static readonly
    Core_DBValueCvt_SByte_to_Int16
    Instance = new Core_DBValueCvt_SByte_to_Int16();
    }
}
