using System;

namespace fendevio.data.oledb.core.dbvalues {

	// -----------------------------------------------------------------------------
	// classes which implement services which work with different types
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - String value
	/// </summary>
	
	internal sealed class Core_DBValueSvc__String : Core_DBValueSvc {
		/// <summary>
		/// Private constructor: Instance is the only object, so all callers share one stateless
		/// service.
		/// </summary>
		private Core_DBValueSvc__String() {}

		public static readonly Core_DBValueSvc__String Instance = new Core_DBValueSvc__String();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		/// <summary>
		/// The map is held in a nested static class, so it is built apart from Instance. Both
		/// simple and array converters are registered for strings.
		/// </summary>
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(Core_DBValueCvt_String.to_simple, Core_DBValueCvt_String.to_array);
		}
	}  // Core_DBValueSvc__String

}  // namespace data.oledb.core.dbvalues namespace
