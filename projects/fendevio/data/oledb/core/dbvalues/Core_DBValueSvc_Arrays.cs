/*
 * Defines the services for arrays of UInt16, UInt32 and UInt64 values, which are registered in the
 * array table of Core_DBValueSvcs. Each is a singleton with a private constructor. GetConverterTo
 * looks up the destination in a converter map built from null and that type's to_array converter.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues {

	// -----------------------------------------------------------------------------
	// classes which implement services which work with different types
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - array of UInt16 values
	/// </summary>
	
	internal sealed class Core_DBValueSvc__Array_UInt16 : Core_DBValueSvc {
		private Core_DBValueSvc__Array_UInt16() {}

		/// <summary>
		/// Shared instance that Core_DBValueSvcs stores in sm_array at the UInt16 position.
		/// </summary>
		public static readonly Core_DBValueSvc__Array_UInt16 Instance = new Core_DBValueSvc__Array_UInt16();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		/// <summary>
		/// Keeps the converter map in its own static class, so building the map is separate from
		/// the static initialization that creates Instance.
		/// </summary>
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(null, Core_DBValueCvt_Array_UInt16.to_array);
		}
	}  // Core_DBValueSvc__Array_UInt16

	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - array of UInt32 values
	/// </summary>
	
	internal sealed class Core_DBValueSvc__Array_UInt32 : Core_DBValueSvc {
		private Core_DBValueSvc__Array_UInt32() {}

		/// <summary>
		/// Shared instance stored in sm_array; its map holds the UInt32 to_array converter.
		/// </summary>
		public static readonly Core_DBValueSvc__Array_UInt32 Instance = new Core_DBValueSvc__Array_UInt32();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(null, Core_DBValueCvt_Array_UInt32.to_array);
		}
	}  // Core_DBValueSvc__Array_UInt32

	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter - array of UInt64 values
	/// </summary>
	
	internal sealed class Core_DBValueSvc__Array_UInt64 : Core_DBValueSvc {
		private Core_DBValueSvc__Array_UInt64() {}

		/// <summary>
		/// Shared instance stored in sm_array; its map holds the UInt64 to_array converter.
		/// </summary>
		public static readonly Core_DBValueSvc__Array_UInt64 Instance = new Core_DBValueSvc__Array_UInt64();

		public override Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID) {
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		
		private static class tagCvtData {
			public static readonly Core_DBValueCvtMap sm_CvtMap = new Core_DBValueCvtMap(null, Core_DBValueCvt_Array_UInt64.to_array);
		}
	}  // Core_DBValueSvc__Array_UInt64


}  // namespace data.oledb.core.dbvalues namespace
