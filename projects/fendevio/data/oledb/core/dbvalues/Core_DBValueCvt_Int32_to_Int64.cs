/*
 * Widens an Int32 database value into a nullable long. Every Int32 fits, so the only branch is the
 * null check, and both branches return S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Int64
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Int64 : Core_DBValueCvt_to_Int64 , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Int64() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Int64 Instance = new Core_DBValueCvt_Int32_to_Int64();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Int64
//
// This implements part of Core_DBValueCvt_to_Int64
public HResultCode to_Int64(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<long> resultValue) {
// A null source yields an empty Nullable rather than DBNull.
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
#pragma warning disable 1094
// Widening is sign-extending: -1 stays -1, not 4294967295.
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
resultValue = srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Int64
}//fendevio.data.oledb.core.dbvalues
