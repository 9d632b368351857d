/*
 * Lists the converters from an Int16 source in one fixed array, each slot holding a target's
 * shared singleton or null.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16
// </summary>
internal static class Core_DBValueCvt_Int16 {
#region Fields
/// <summary>
/// There are 27 slots. Slots 1 to 11 hold the numeric targets from SByte to Decimal and slot 15
/// holds Boolean. Slots 0, 12 to 14 and 16 to 26 are null, so no converter is given for those
/// targets.
/// </summary>
public static readonly Core_DBValueCvt[] to_simple = new Core_DBValueCvt[] {
null,
Core_DBValueCvt_Int16_to_SByte      .Instance,
Core_DBValueCvt_Int16_to_Int16      .Instance,
Core_DBValueCvt_Int16_to_Int32      .Instance,
Core_DBValueCvt_Int16_to_Int64      .Instance,
Core_DBValueCvt_Int16_to_Byte       .Instance,
Core_DBValueCvt_Int16_to_UInt16     .Instance,
Core_DBValueCvt_Int16_to_UInt32     .Instance,
Core_DBValueCvt_Int16_to_UInt64     .Instance,
Core_DBValueCvt_Int16_to_Single     .Instance,
Core_DBValueCvt_Int16_to_Double     .Instance,
Core_DBValueCvt_Int16_to_Decimal    .Instance,
null,
null,
null,
Core_DBValueCvt_Int16_to_Boolean    .Instance,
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
#endregion //Fields
}//Core_DBValueCvt_Int16
}//fendevio.data.oledb.core.dbvalues
