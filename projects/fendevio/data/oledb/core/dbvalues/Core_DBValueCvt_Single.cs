namespace fendevio.data.oledb.core.dbvalues
{


    using fendevio.lib.com;

    using HResultCode = global::fendevio.lib.com.HResultCode;
    /**
     * OLE DB DataSource simple provider DBValue value converter from
     * \ref idl::dbtypes::DBTYPE_R4.
     *
     * .Net core internal OLE DB DataSource provider module.
     */
    internal static class Core_DBValueCvt_Single
    {
    /// <summary>
    /// Conversions from R4, indexed by target type in the order labelled. This uses the same slot
    /// layout as the I1 table. A null slot means no conversion from R4 to that target. The position
    /// of each entry is what selects the converter, so entries must not be reordered.
    /// </summary>
    public static readonly
    Core_DBValueCvt[]
    to_simple =
    {
	    null,
	    /* to_DBTYPE_I1 */ Core_DBValueCvt_Single_to_SByte.Instance,
	    /* to_DBTYPE_I2 */ Core_DBValueCvt_Single_to_Int16.Instance,
	    /* to_DBTYPE_I4 */ Core_DBValueCvt_Single_to_Int32.Instance,
	    /* to_DBTYPE_I8 */ Core_DBValueCvt_Single_to_Int64.Instance,
	    /* to_DBTYPE_UI1 */ Core_DBValueCvt_Single_to_Byte.Instance,
	    /* to_DBTYPE_UI2 */ Core_DBValueCvt_Single_to_UInt16.Instance,
	    /* to_DBTYPE_UI4 */ Core_DBValueCvt_Single_to_UInt32.Instance,
	    /* to_DBTYPE_UI8 */ Core_DBValueCvt_Single_to_UInt64.Instance,
	    /* to_DBTYPE_R4 */ Core_DBValueCvt_Single_to_Single.Instance,
	    /* to_DBTYPE_R8 */ Core_DBValueCvt_Single_to_Double.Instance,
	    /* to_DBTYPE_CY */ Core_DBValueCvt_Single_to_Decimal.Instance,
	    null,
	    null,
	    null,
	    /* to_DBTYPE_BOOL */ Core_DBValueCvt_Single_to_Boolean.Instance,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null,
	    null
    };
    }
}
