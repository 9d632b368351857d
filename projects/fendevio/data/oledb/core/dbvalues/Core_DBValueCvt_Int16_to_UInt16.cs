/*
 * Converts an Int16 database value to a nullable ushort, rejecting negatives with
 * DB_E_DATAOVERFLOW and a null result. Every non-negative Int16 fits, so no upper check is made.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16_to_UInt16
// </summary>
internal sealed class Core_DBValueCvt_Int16_to_UInt16 : Core_DBValueCvt_to_UInt16 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int16_to_UInt16() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int16_to_UInt16 Instance = new Core_DBValueCvt_Int16_to_UInt16();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_UInt16
//
// This implements part of Core_DBValueCvt_to_UInt16
public HResultCode to_UInt16(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<ushort> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int16 srcValue_val = ((Core_DBValue__Int16)srcValue).GetInt16();
// ushort.MinValue is 0, so this rejects exactly the negative values: -5 fails here.
if(srcValue_val<(Int16)ushort.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
#pragma warning disable 1094
// The value is now 0 to 32767, all inside 0 to 65535, so the cast is exact: 32767 stays 32767.
resultValue = (ushort)srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int16_to_UInt16
}//fendevio.data.oledb.core.dbvalues
