/*
 * Formats a GUID database value as text, or gives DBNull for a null source, through one shared
 * instance; no input yields an error code.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Guid_to_String
// </summary>
internal sealed class Core_DBValueCvt_Guid_to_String : Core_DBValueCvt_to_String , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Guid_to_String() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Guid_to_String Instance = new Core_DBValueCvt_Guid_to_String();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_String
//
// This implements part of Core_DBValueCvt_to_String
public HResultCode to_String(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out object resultValue) {
// Null becomes DBNull.Value because the result slot is an object, not a nullable struct.
if(srcValue.IsDBNull()) {
resultValue = System.DBNull.Value;
return( HResultCode.S_OK );
}
// Guid.ToString() uses the D format: 32 lowercase hex digits in groups of 8-4-4-4-12 split by
// hyphens, 36 characters in all.
resultValue = ((Core_DBValue__Guid)srcValue).GetGuid().ToString();
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Guid_to_String
}//fendevio.data.oledb.core.dbvalues
