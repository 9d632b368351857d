/*
 * Widens an Int16 database value to a nullable float, giving null for a null source. A float holds
 * every Int16 exactly, so the result is always S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int16_to_Single
// </summary>
internal sealed class Core_DBValueCvt_Int16_to_Single : Core_DBValueCvt_to_Single , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int16_to_Single() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int16_to_Single Instance = new Core_DBValueCvt_Int16_to_Single();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Single
//
// This implements part of Core_DBValueCvt_to_Single
public HResultCode to_Single(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<float> resultValue) {
// The null test runs first, so the cast below only ever sees a value that holds an Int16.
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
#pragma warning disable 1094
// A float holds integers up to 2^24 exactly, far above 32767, so -32768 becomes exactly -32768f.
Int16 srcValue_val = ((Core_DBValue__Int16)srcValue).GetInt16();
resultValue = srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int16_to_Single
}//fendevio.data.oledb.core.dbvalues
