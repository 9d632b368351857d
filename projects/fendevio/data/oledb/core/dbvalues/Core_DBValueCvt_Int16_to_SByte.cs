/*
 * Narrows an Int16 database value to a nullable sbyte. Anything outside -128 to 127 returns
 * DB_E_DATAOVERFLOW and a null result.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16_to_SByte
// </summary>
internal sealed class Core_DBValueCvt_Int16_to_SByte : Core_DBValueCvt_to_SByte , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int16_to_SByte() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int16_to_SByte Instance = new Core_DBValueCvt_Int16_to_SByte();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_SByte
//
// This implements part of Core_DBValueCvt_to_SByte
public HResultCode to_SByte(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<sbyte> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int16 srcValue_val = ((Core_DBValue__Int16)srcValue).GetInt16();
// Both bounds are tested before the cast, because the cast alone would keep only the low byte: 200
// would turn into -56.
if(srcValue_val<sbyte.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
if(srcValue_val>sbyte.MaxValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
// Only -128 to 127 reaches this cast, so it is exact; -100 stays -100.
resultValue = (sbyte)srcValue_val;
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int16_to_SByte
}//fendevio.data.oledb.core.dbvalues
