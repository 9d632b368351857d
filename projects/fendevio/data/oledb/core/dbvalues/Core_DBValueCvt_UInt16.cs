/*
 * Holds the conversion table for UInt16 sources, with one slot per target type in the order that
 * the slot comments label. Each filled slot holds that target's singleton converter, and null
 * means no conversion is offered. Slot 0, the unlabelled slots, UIntPtr, Guid, Char and String
 * stay null here.
 */
namespace fendevio.data.oledb.core.dbvalues
{
	static class Core_DBValueCvt_UInt16
	{
		public static readonly Core_DBValueCvt[] to_simple =
		{
			null,
			Core_DBValueCvt_UInt16_to_SByte.Instance, // SByte,
			Core_DBValueCvt_UInt16_to_Int16.Instance, // Int16,
			Core_DBValueCvt_UInt16_to_Int32.Instance, // Int32,
			Core_DBValueCvt_UInt16_to_Int64.Instance, // Int64,
			Core_DBValueCvt_UInt16_to_Byte.Instance, // Byte,
			Core_DBValueCvt_UInt16_to_UInt16.Instance, // UInt16,
			Core_DBValueCvt_UInt16_to_UInt32.Instance, // UInt32,
			Core_DBValueCvt_UInt16_to_UInt64.Instance, // UInt64,
			Core_DBValueCvt_UInt16_to_Single.Instance, // Single,
			Core_DBValueCvt_UInt16_to_Double.Instance, // Double,
			Core_DBValueCvt_UInt16_to_Decimal.Instance, // Decimal,
			null,
			null, // UIntPtr,
			null,
			Core_DBValueCvt_UInt16_to_Boolean.Instance, // Boolean,
			null,
			null,
			null, // Guid,
			null, // Char,
			null,
			null,
			null,
			null,
			null,
			null, // String,
			null
		};
	}
}
