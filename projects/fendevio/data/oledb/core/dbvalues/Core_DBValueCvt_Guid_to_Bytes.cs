/*
 * Converts a GUID database value to its 16-byte array, or to DBNull when the source is null. Both
 * paths report S_OK, and callers share the single stateless Instance.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Guid_to_Bytes
// </summary>
internal sealed class Core_DBValueCvt_Guid_to_Bytes : Core_DBValueCvt_to_Bytes , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Guid_to_Bytes() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Guid_to_Bytes Instance = new Core_DBValueCvt_Guid_to_Bytes();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Bytes
//
// This implements part of Core_DBValueCvt_to_Bytes
public HResultCode to_Bytes(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out object resultValue) {
// The result is typed object, so a null source is given as DBNull.Value rather than a C# null.
if(srcValue.IsDBNull()) {
resultValue = System.DBNull.Value;
return( HResultCode.S_OK );
}
// ToByteArray stores the first three GUID fields little-endian, so the bytes do not follow the
// order of the text form.
resultValue = ((Core_DBValue__Guid)srcValue).GetGuid().ToByteArray();
return( HResultCode.S_OK );
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Guid_to_Bytes
}//fendevio.data.oledb.core.dbvalues
