/*
 * Singleton converter for double arrays. It returns the held System.Array itself, or DBNull.Value
 * when the source is null, and reports S_OK in both cases.
 */
using System;

using fendevio.lib.com;
using ole = fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal sealed class Core_DBValueCvt_Array_Double_to_Array : Core_DBValueCvt_to_Array, Core_DBValueCvt
    {
        private Core_DBValueCvt_Array_Double_to_Array()
        {
        }

        public HResultCode to_Array
        (
            Core_DBValueCvtCtx ctx,
            Core_DBValue srcValue,
            out object resultValue
        )
        {
            // Null is tested first, so a null source never reaches the cast or GetArray.
            if (srcValue.IsDBNull())
            {
                resultValue = System.DBNull.Value;
                return HResultCode.S_OK;
            }

            // A source of any other runtime type makes this cast throw InvalidCastException.
            var ss = (Core_DBValue__Array_Double)srcValue;

            resultValue = (ss.GetArray());

            return HResultCode.S_OK;
        }

        public static readonly Core_DBValueCvt_Array_Double_to_Array Instance
            = new Core_DBValueCvt_Array_Double_to_Array();
    }
}
