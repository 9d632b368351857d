using System;
using System.Linq;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
	using core = fendevio.data.oledb.core;

#pragma warning disable 0436

	/// <summary>
	/// This class contains all conversions from OLE DB `DBVAL_TYPE_GUID` to simple C# type.
	/// </summary>
	internal static class Core_DBValueCvt_Guid
	{
		/// <summary>
		/// Convert from `DBVAL_TYPE_GUID` to other simple types.
		/// </summary>
		public readonly static Core_DBValueCvt[] to_simple = { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Core_DBValueCvt_Guid_to_Guid.Instance, null, null, null, null, null, null, Core_DBValueCvt_Guid_to_String.Instance, Core_DBValueCvt_Guid_to_Bytes.Instance };
	}

#pragma warning restore 0436
}
