/*
 * Converts an Int32 database value to a nullable uint. It fails with DB_E_DATAOVERFLOW and null
 * only for negative input, since every non-negative Int32 fits a uint.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_UInt32
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_UInt32 : Core_DBValueCvt_to_UInt32 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_UInt32() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_UInt32 Instance = new Core_DBValueCvt_Int32_to_UInt32();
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
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
// uint.MinValue cast to Int32 is 0, so this is a sign test: -7 fails here.
if(srcValue_val<(Int32)uint.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
// Only 0 to 2147483647 reaches the cast, so the value is kept: 2147483647 stays 2147483647.
resultValue = (uint)srcValue_val;
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_UInt32
}//fendevio.data.oledb.core.dbvalues
