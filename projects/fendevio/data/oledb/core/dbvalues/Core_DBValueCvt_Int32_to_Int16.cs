/*
 * Narrows an Int32 database value to a nullable short. Anything outside -32768 to 32767 returns
 * DB_E_DATAOVERFLOW with null.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Int16
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Int16 : Core_DBValueCvt_to_Int16 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Int16() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Int16 Instance = new Core_DBValueCvt_Int32_to_Int16();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Int16
//
// This implements part of Core_DBValueCvt_to_Int16
public HResultCode to_Int16(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<short> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
// Both bounds are checked because the cast alone keeps only the low 16 bits: 40000 would become
// -25536.
if(srcValue_val<short.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
// Values above 32767 fail here; 32767 itself passes and is cast unchanged.
if(srcValue_val>short.MaxValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
// Only in-range values reach the cast, so -300 stays -300.
resultValue = (short)srcValue_val;
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Int16
}//fendevio.data.oledb.core.dbvalues
