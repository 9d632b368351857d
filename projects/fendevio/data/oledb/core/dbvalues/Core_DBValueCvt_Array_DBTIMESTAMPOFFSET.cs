/*
 * One-entry table whose slot 0 holds the DBTIMESTAMPOFFSET array pass-through converter, read by
 * index.
 */
using fendevio.lib.com;
using ole = fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
    internal static class Core_DBValueCvt_Array_DBTIMESTAMPOFFSET
    {
        public static readonly Core_DBValueCvt[] to_array = new Core_DBValueCvt[]
        {
            Core_DBValueCvt_Array_DBTIMESTAMPOFFSET_to_Array.Instance
        };
    }
}
