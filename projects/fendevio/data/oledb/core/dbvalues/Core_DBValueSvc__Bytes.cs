namespace fendevio.data.oledb.core.dbvalues {
	// -----------------------------------------------------------------------------
	// classes which implement services which work with different types
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - array of bytes
	/// </summary>
	
	internal sealed class Core_DBValueSvc__Bytes : Core_DBValueSvc {
		/// <summary>
		/// Private constructor: Instance is the single shared object for byte-array values.
		/// </summary>
		private Core_DBValueSvc__Bytes() {}

		public static readonly Core_DBValueSvc__Bytes Instance = new Core_DBValueSvc__Bytes();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		/// <summary>
		/// The nested static class builds the map apart from Instance. Both simple and array
		/// converters are registered here.
		/// </summary>
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(Core_DBValueCvt_Bytes.to_simple, Core_DBValueCvt_Bytes.to_array);
		}
	}  // Core_DBValueSvc__Bytes

}  // namespace data.oledb.core.dbvalues namespace
