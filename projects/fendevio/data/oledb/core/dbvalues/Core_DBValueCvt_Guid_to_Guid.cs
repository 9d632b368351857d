/*
 * Passes a GUID database value through unchanged as a nullable Guid, with a null source giving
 * null; every path returns S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Guid_to_Guid
// </summary>
internal sealed class Core_DBValueCvt_Guid_to_Guid : Core_DBValueCvt_to_Guid , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Guid_to_Guid() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Guid_to_Guid Instance = new Core_DBValueCvt_Guid_to_Guid();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Guid
//
// This implements part of Core_DBValueCvt_to_Guid
public HResultCode to_Guid(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<Guid> resultValue) {
// Null is signalled by an empty Nullable here, not DBNull, because the out parameter is a
// Nullable<Guid>.
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
// The cast expects srcValue to be a Core_DBValue__Guid; any other runtime type throws
// InvalidCastException.
resultValue = ((Core_DBValue__Guid)srcValue).GetGuid();
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Guid_to_Guid
}//fendevio.data.oledb.core.dbvalues
