/*
 * One-entry table whose slot 0 holds the Boolean array pass-through converter.
 */
namespace fendevio.data.oledb.core.dbvalues
{
    internal static class Core_DBValueCvt_Array_Boolean
    {
        public static readonly Core_DBValueCvt[] to_array = new Core_DBValueCvt[]
        {
            Core_DBValueCvt_Array_Boolean_to_Array.Instance,
        };
    }
}
