/*
 * Widens an Int32 database value into a nullable double, with null for a null source. A double's
 * 53-bit significand holds every Int32 exactly, so no check is needed.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Double
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Double : Core_DBValueCvt_to_Double , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Double() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Double Instance = new Core_DBValueCvt_Int32_to_Double();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Double
//
// This implements part of Core_DBValueCvt_to_Double
public HResultCode to_Double(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<double> resultValue) {
// The null test runs before the cast, so a null value is never read as an Int32.
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
#pragma warning disable 1094
// The value is read as Int32 and widened on assignment: -2147483648 becomes exactly -2147483648.0.
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
resultValue = srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Double
}//fendevio.data.oledb.core.dbvalues
