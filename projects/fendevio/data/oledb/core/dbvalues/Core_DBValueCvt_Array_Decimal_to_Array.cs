/*
 * Singleton converter that returns the source's boxed value unchanged as the array result, with a
 * success code.
 */
using fendevio.lib.com;
using ole = fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValueCvt_Array_Decimal_to_Array : Core_DBValueCvt_to_Array, Core_DBValueCvt
    {
        private Core_DBValueCvt_Array_Decimal_to_Array()
        {
        }

        public HResultCode to_Array
        (
            Core_DBValueCvtCtx ctx,
            Core_DBValue srcValue,
            out object resultValue
        )
        {
            // No conversion or null test: GetValue's result, DBNull.Value included, is the output,
            // and 0 is the COM success HRESULT.
            resultValue = srcValue.GetValue();
            return 0;
        }

        public static readonly Core_DBValueCvt_Array_Decimal_to_Array Instance
            = new Core_DBValueCvt_Array_Decimal_to_Array();
    }
}
