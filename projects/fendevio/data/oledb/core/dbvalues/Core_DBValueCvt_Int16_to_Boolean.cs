/*
 * Maps an Int16 database value to a nullable bool, with zero as false and a null source giving
 * null; it never reports an error code.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16_to_Boolean
// </summary>
internal sealed class Core_DBValueCvt_Int16_to_Boolean : Core_DBValueCvt_to_Boolean , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int16_to_Boolean() {
}

#endregion //Constructor

#region Fields
/// <summary>
/// The constructor is private, so this field is the only instance; the class has no fields of its
/// own, so every caller can share it.
/// </summary>
public static readonly Core_DBValueCvt_Int16_to_Boolean Instance = new Core_DBValueCvt_Int16_to_Boolean();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Boolean
//
// This implements part of Core_DBValueCvt_to_Boolean
public HResultCode to_Boolean(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<bool> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
// Any nonzero value counts as true: 0 gives false, while 1, -1 and 32767 all give true.
resultValue = ((Core_DBValue__Int16)srcValue).GetInt16()!=0;
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int16_to_Boolean
}//fendevio.data.oledb.core.dbvalues
