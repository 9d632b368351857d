/*
 * One-entry table whose slot 0 holds the Double array converter, so a lookup at index 0 finds it.
 */
using fendevio.lib.com;
using ole = fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal static class Core_DBValueCvt_Array_Double
    {
        public static readonly Core_DBValueCvt[] to_array = new Core_DBValueCvt[]
        {
            Core_DBValueCvt_Array_Double_to_Array.Instance
        };
    }
}
