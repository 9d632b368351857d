/*
 * Widens an Int32 database value into a nullable decimal. Decimal holds any Int32 exactly, so
 * apart from the null case the result is the same number with S_OK.
 */
using System; using System.Collections.Generic; using fendevio.lib.com;
namespace fendevio.data.oledb.core.dbvalues {
// <summary>
// Core_DBValueCvt_Int32_to_Decimal
// </summary>
internal sealed class Core_DBValueCvt_Int32_to_Decimal : Core_DBValueCvt_to_Decimal , Core_DBValueCvt {
#region Constructor
private Core_DBValueCvt_Int32_to_Decimal() {
}

#endregion //Constructor

#region Fields
public static readonly Core_DBValueCvt_Int32_to_Decimal Instance = new Core_DBValueCvt_Int32_to_Decimal();
#endregion //Fields

//=====================================================================================
// Implement: Core_DBValueCvt_to_Decimal
//
// This implements part of Core_DBValueCvt_to_Decimal
public HResultCode to_Decimal(Core_DBValueCvtCtx ctx , Core_DBValue srcValue , out Nullable<decimal> resultValue) {
// A null source is reported as an empty Nullable with S_OK.
if(srcValue.IsDBNull()) {
resultValue = null;
return( HResultCode.S_OK );
}
#pragma warning disable 1094
// The assignment converts implicitly, so 2147483647 becomes 2147483647m with no rounding and no
// range check.
Int32 srcValue_val = ((Core_DBValue__Int32)srcValue).GetInt32();
resultValue = srcValue_val;
return( HResultCode.S_OK );
#pragma warning restore 1094
}
#region DBG
#endregion //DBG
}//Core_DBValueCvt_Int32_to_Decimal
}//fendevio.data.oledb.core.dbvalues
