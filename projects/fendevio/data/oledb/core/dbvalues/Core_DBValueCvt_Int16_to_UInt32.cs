/*
 * Converts an Int16 database value to a nullable uint. It fails with DB_E_DATAOVERFLOW and a null
 * result only for negative input, since the top of the Int16 range fits a uint.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16_to_UInt32
// </summary>
internal sealed class Core_DBValueCvt_Int16_to_UInt32 : Core_DBValueCvt_to_UInt32 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int16_to_UInt32() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int16_to_UInt32 Instance = new Core_DBValueCvt_Int16_to_UInt32();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_UInt32
//
// This implements part of Core_DBValueCvt_to_UInt32
public HResultCode to_UInt32(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<uint> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int16 srcValue_val = ((Core_DBValue__Int16)srcValue).GetInt16();
// uint.MinValue cast to Int16 is 0, so the test is simply value < 0: -1 fails here.
if(srcValue_val<(Int16)uint.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
#pragma warning disable 1094
// With the sign ruled out, the cast keeps the value; in an unchecked context -1 would otherwise
// become 4294967295.
resultValue = (uint)srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int16_to_UInt32
}//fendevio.data.oledb.core.dbvalues
