/*
 * Maps a Core_DBValueID to a singleton service that hands out converters from that value type to a
 * requested destination type. GetService tests the array flag to pick the array table or the
 * scalar table, then indexes that table with the remaining bits. An index outside the table, or a
 * null slot, yields null, so callers must handle a missing service.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues {

	// -----------------------------------------------------------------------------
	// subroutines of service
	// -----------------------------------------------------------------------------

	/// <summary>
	/// OleDb value converter abstract class
	/// </summary>
	
	internal abstract class Core_DBValueSvc {
		protected Core_DBValueSvc() {}
		
		/// <summary>
		/// Each subclass shown answers from its own converter map, keyed by destTypeID.
		/// </summary>
		public abstract Core_DBValueCvt GetConverterTo(Core_DBValueID destTypeID);
	}  // Core_DBValueSvc

	// -----------------------------------------------------------------------------

	/// <summary>
	/// Static service of OleDb data types automatic conversion 
	/// </summary>
	
	internal static class Core_DBValueSvcs {
		/// <summary>
		/// Set in an ID that denotes an array; the element type's index sits in the other bits.
		/// </summary>
		private const Int32 c_ArrayTypeFlag = 0x2000;

		/// <summary>
		/// Each entry's position equals the integer value of a scalar ID, so the entries must stay
		/// in this order. A null slot is an ID with no service, and reordering would pair IDs with
		/// the wrong service.
		/// </summary>
		private static readonly Core_DBValueSvc[] sm_simple = {
			null,
			Core_DBValueSvc__SByte.Instance,
			Core_DBValueSvc__Int16.Instance,
			Core_DBValueSvc__Int32.Instance,
			Core_DBValueSvc__Int64.Instance,
			Core_DBValueSvc__Byte.Instance,
			Core_DBValueSvc__UInt16.Instance,
			Core_DBValueSvc__UInt32.Instance,
			Core_DBValueSvc__UInt64.Instance,
			Core_DBValueSvc__Single.Instance,
			Core_DBValueSvc__Double.Instance,
			Core_DBValueSvc__Decimal.Instance,
			null,
			null,
			Core_DBValueSvc__Object.Instance,
			Core_DBValueSvc__Boolean.Instance,
			Core_DBValueSvc__IUnknown.Instance,
			Core_DBValueSvc__IDispatch.Instance,
			Core_DBValueSvc__Guid.Instance,
			null,
			Core_DBValueSvc__DBDATE.Instance,
			Core_DBValueSvc__DBTIME.Instance,
			Core_DBValueSvc__DBTIME2.Instance,
			Core_DBValueSvc__DBTIMESTAMP.Instance,
			Core_DBValueSvc__DBTIMESTAMPOFFSET.Instance,
			Core_DBValueSvc__String.Instance,
			Core_DBValueSvc__Bytes.Instance
		};

		

		/// <summary>
		/// Array counterpart of sm_simple, read with the flag cleared. It stops at String, so a
		/// flagged ID whose base index is 26, the Bytes slot in sm_simple, falls outside the table
		/// and yields null.
		/// </summary>
		private static readonly Core_DBValueSvc[] sm_array = {
			null,
			Core_DBValueSvc__Array_SByte.Instance,
			Core_DBValueSvc__Array_Int16.Instance,
			Core_DBValueSvc__Array_Int32.Instance,
			Core_DBValueSvc__Array_Int64.Instance,
			Core_DBValueSvc__Array_Byte.Instance,
			Core_DBValueSvc__Array_UInt16.Instance,
			Core_DBValueSvc__Array_UInt32.Instance,
			Core_DBValueSvc__Array_UInt64.Instance,
			Core_DBValueSvc__Array_Single.Instance,
			Core_DBValueSvc__Array_Double.Instance,
			Core_DBValueSvc__Array_Decimal.Instance,
			null,
			null,
			Core_DBValueSvc__Array_Object.Instance,
			Core_DBValueSvc__Array_Boolean.Instance,
			Core_DBValueSvc__Array_IUnknown.Instance,
			Core_DBValueSvc__Array_IDispatch.Instance,
			Core_DBValueSvc__Array_Guid.Instance,
			null,
			Core_DBValueSvc__Array_DBDATE.Instance,
			Core_DBValueSvc__Array_DBTIME.Instance,
			Core_DBValueSvc__Array_DBTIME2.Instance,
			Core_DBValueSvc__Array_DBTIMESTAMP.Instance,
			Core_DBValueSvc__Array_DBTIMESTAMPOFFSET.Instance,
			Core_DBValueSvc__Array_String.Instance,
		};

		

		public static Core_DBValueSvc GetService(Core_DBValueID typeID) {
			int typeIDAsInt = (int)typeID;
			Core_DBValueSvc result = null;
			// For example, 0x2003 has the flag, so sm_array is read at 3, the Int32 array service;
			// a plain 3 reads sm_simple at 3.
			if ((typeIDAsInt & c_ArrayTypeFlag) == c_ArrayTypeFlag) {
				result = GetService(sm_array, (typeIDAsInt & ~c_ArrayTypeFlag));
			} else {
				result = GetService(sm_simple, typeIDAsInt);
			}
			return result;
		}

		/// <summary>
		/// The bounds checks turn a negative or unknown index into null instead of an
		/// IndexOutOfRangeException.
		/// </summary>
		private static Core_DBValueSvc GetService(Core_DBValueSvc[] svcs, int idx) {
			if (idx < 0) return null;
			if (idx >= svcs.Length) return null;
			return svcs[idx];
		}
	}  // Core_DBValueSvcs

}  // namespace data.oledb.core.dbvalues namespace
