using System;

namespace fendevio.data.oledb.core.dbvalues {

	// -----------------------------------------------------------------------------
	// classes which implement services which work with different types
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - Object value
	/// </summary>
	
	internal sealed class Core_DBValueSvc__Object : Core_DBValueSvc {
		/// <summary>
		/// Private constructor: Instance is the only object, so all callers share one stateless
		/// service.
		/// </summary>
		private Core_DBValueSvc__Object() {}

		public static readonly Core_DBValueSvc__Object Instance = new Core_DBValueSvc__Object();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		/// <summary>
		/// Both converter slots are null, so this service registers no conversions of its own.
		/// </summary>
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(null, null);
		}
	}  // Core_DBValueSvc__Object

}  // namespace data.oledb.core.dbvalues namespace
