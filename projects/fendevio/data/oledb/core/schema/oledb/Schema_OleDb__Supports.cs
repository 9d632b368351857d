/*
 * Declares TDBSchemaSupport entries that pair an OLE DB schema GUID with a bit mask of supported
 * restrictions, one low bit per restriction position.
 */
using fendevio.lib.structure;
using fendevio.lib.oledb;

using fendevio.data.oledb.structure;


namespace fendevio.data.oledb.core.schema.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal static class Schema_OleDb__Supports
{
		
		/// <summary>
		/// Sets the low n bits: 1 gives 1, 0 gives 0 and 4 gives 15. C# masks a uint shift count to
		/// five bits, so 32 gives 0.
		/// </summary>
		private static uint Helper__BuildRestrictionSupportMask(int cRestrictions)
		    { return (1U << cRestrictions)-1U; }
		

public static readonly TDBSchemaSupport
	SchemaGuids = new TDBSchemaSupport(OleDbSchemaGuid.SchemaGuids
	  , Helper__BuildRestrictionSupportMask(1)
	  );

public static readonly TDBSchemaSupport
	DbInfoKeywords = new TDBSchemaSupport(OleDbSchemaGuid.DbInfoKeywords
	  , Helper__BuildRestrictionSupportMask(0)
	  );

public static readonly TDBSchemaSupport
	DbInfoLiterals = new TDBSchemaSupport(OleDbSchemaGuid.DbInfoLiterals
	  , Helper__BuildRestrictionSupportMask(0)
	  );


}//end class


}//end namespace fendevio.data.oledb.core.schema.oledb
