/*
 * Converts an Int32 database value to a nullable ulong, returning DB_E_DATAOVERFLOW with null for
 * negatives. Any non-negative Int32 fits, so no upper check is made.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_UInt64
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_UInt64 : Core_DBValueCvt_to_UInt64 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_UInt64() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_UInt64 Instance = new Core_DBValueCvt_Int32_to_UInt64();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_UInt64
//
// This implements part of Core_DBValueCvt_to_UInt64
public HResultCode to_UInt64(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<ulong> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
// ulong.MinValue cast to Int32 is 0, so this rejects exactly the negatives; in an unchecked
// context -1 would otherwise become 18446744073709551615 in the cast.
if(srcValue_val<(Int32)ulong.MinValue) {
resultValue = null;
return( HResultCode.DB_E_DATAOVERFLOW );
}
#pragma warning disable 1094
// For example, 42 passes the check and becomes 42UL.
resultValue = (ulong)srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_UInt64
}//fendevio.data.oledb.core.dbvalues
