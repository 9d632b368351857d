/*
 * Narrows an Int32 database value to a nullable byte. Anything outside 0 to 255 gives
 * DB_E_DATAOVERFLOW and null; a null source gives null with S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Byte
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Byte : Core_DBValueCvt_to_Byte , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Byte() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Byte Instance = new Core_DBValueCvt_Int32_to_Byte();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Byte
//
// This implements part of Core_DBValueCvt_to_Byte
public HResultCode to_Byte(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<byte> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
// Rejects negatives before the cast, which would otherwise keep the low 8 bits: -1 would give 255.
if(srcValue_val<byte.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
// Rejects values above 255: 256 would otherwise wrap to 0, while 255 passes and stays 255.
if(srcValue_val>byte.MaxValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
resultValue = (byte)srcValue_val;
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Byte
}//fendevio.data.oledb.core.dbvalues
