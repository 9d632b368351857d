namespace fendevio.data.oledb.core.dbvalues {
	// -----------------------------------------------------------------------------
	// classes which implement services which work with different types
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - DBTIMESTAMP value
	/// </summary>
	
	internal sealed class Core_DBValueSvc__DBTIMESTAMP : Core_DBValueSvc {
		/// <summary>
		/// Private constructor: Instance is the only object, so all callers share one stateless
		/// service.
		/// </summary>
		private Core_DBValueSvc__DBTIMESTAMP() {}

		public static readonly Core_DBValueSvc__DBTIMESTAMP Instance = new Core_DBValueSvc__DBTIMESTAMP();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		/// <summary>
		/// The map is held in a nested static class, so it is built by its own initializer and not
		/// with Instance. Only a simple converter is registered.
		/// </summary>
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(Core_DBValueCvt_DBTIMESTAMP.to_simple, null);
		}
	}  // Core_DBValueSvc__DBTIMESTAMP

}  // namespace data.oledb.core.dbvalues namespace
