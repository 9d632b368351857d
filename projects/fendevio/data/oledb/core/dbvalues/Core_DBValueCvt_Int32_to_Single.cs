/*
 * Converts an Int32 database value to a nullable float with no range check, since every Int32 is
 * within float range. A null source gives null, and every path returns S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Single
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Single : Core_DBValueCvt_to_Single , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Single() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Single Instance = new Core_DBValueCvt_Int32_to_Single();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Single
//
// This implements part of Core_DBValueCvt_to_Single
public HResultCode to_Single(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<float> resultValue) {
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
#pragma warning disable 1094
// A float stores 24 significant bits, so magnitudes above 16777216 may be rounded: 16777217
// becomes 16777216f.
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
resultValue = srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Single
}//fendevio.data.oledb.core.dbvalues
